-- Esquema PostgreSQL de BRITEVEX.AdminPasarelas: las tablas de los mapeos de src/DAO.
create table if not exists payments_transaction_request (
    id_recaudo varchar(50) primary key,
    url_respuesta varchar(500),
    tipo_forma_pago integer,
    forma_pago integer,
    userId varchar(100),
    currency varchar(10),
    description varchar(500),
    totalAmmount numeric(18,2),
    taxReturnBase numeric(18,2),
    tax numeric(18,2),
    fec_recive_req timestamp,
    buyerEmail varchar(200),
    ipAddress varchar(50),
    url_confirmacion varchar(500)
);

create table if not exists payments_transaction_status (
    id_recaudo varchar(50) primary key,
    aplicacion varchar(100),
    url_respuesta varchar(500),
    tipo_forma_pago integer,
    forma_pago integer,
    cod_estado integer,
    fec_ult_estado timestamp,
    txt_response text,
    txt_confirmation text,
    xml_request text,
    cod_estado_sync_pp integer,
    fec_estado_sync_pp timestamp,
    error_estado_sync_pp text,
    cod_estado_sync_ec integer,
    fec_estado_sync_ec timestamp,
    error_estado_sync_ec text,
    url_confirmacion varchar(500)
);

create table if not exists payments_trans_req_details (
    id_detail serial primary key,
    id_recaudo varchar(50),
    description varchar(500),
    totalAmmount numeric(18,2),
    taxReturnBase numeric(18,2),
    tax numeric(18,2)
);

create table if not exists payments_trans_req_references (
    id_reference serial primary key,
    id_recaudo varchar(50),
    reference varchar(200)
);

create table if not exists payments_transaction_result (
    id_recaudo varchar(50) primary key,
    cod_respuesta varchar(50),
    message text,
    cod_aut numeric(20,0),
    franchise varchar(100),
    Quotas integer,
    ammount numeric(18,2),
    tax numeric(18,2),
    date_transaction timestamp,
    lastCard varchar(20),
    bank_code varchar(50),
    bank_name varchar(200),
    service_code varchar(50),
    cycle_number integer
);

create table if not exists payments_thread_control (
    idThread serial primary key,
    id_recaudo varchar(50),
    time_start timestamp,
    time_stop timestamp,
    type_thread varchar(10),
    error integer,
    error_description text
);

create table if not exists kushki_datarequest (
    idRecaudo varchar(50) primary key,
    description varchar(500),
    urlResponse varchar(500),
    urlConfirm varchar(500),
    token varchar(200),
    currencyCode varchar(10),
    totalAmmount numeric(18,2),
    subTotalAmmount numeric(18,2),
    iva numeric(18,2),
    fecha_rec timestamp
);

create table if not exists kushki_dataresponse (
    idRecaudo varchar(50) primary key,
    token varchar(200),
    urlRedirect varchar(500),
    trazabilityCode varchar(100),
    code varchar(50),
    message text,
    status varchar(50),
    codTransaction varchar(100),
    fec_proc timestamp,
    transactionCycle integer,
    transactionDate timestamp,
    bankId varchar(50),
    codAuth varchar(50)
);
