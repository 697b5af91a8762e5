/*
 * Gives the payment code one NHibernate repository over the payments tables. Both constructors end
 * in ConfigMapping, which registers this assembly's mappings, sets AttrPayments as the mapping
 * attribute and, on SQL Server, sets the schema to pay. Inserts go through the shared Session or
 * through a short-lived stateless session. Status and result changes go through hand-written
 * UPDATE statements keyed by id_recaudo, whose table names take the configured schema as a prefix.
 */
using FluentNHibernate.Conventions;
using NHibernate;
using PrileTia.DAO.ORM.NH.Infraestructura.ConfigMappingORM;
using PrileTia.DAO.ORM.NH.Infraestructura.Extenciones;
using PrileTia.DAO.ORM.NH.Infraestructura.Repositorios.Base;
using BRITEVEX.AdminPasarelas.DTOs;
using System;
using System.Reflection;

namespace BRITEVEX.AdminPasarelas.DAO.Repositorios
{
    public class RepositoryPayments : RepositorioNHibernate2
    {
        public IRepositorioEntity<TransactionStatus> TransactionsStatus { get; set; }

        public IRepositorioEntity<TransactionResult> TransactionResults { get; set; }

        public IRepositorioEntity<TransactionRequest> TransactionRequest { get; set; }

        public IRepositorioEntity<TransactionRequestDetails> TransactionRequestDetails { get; set; }

        public IRepositorioEntity<TransactionRequestReferences> TransactionRequestReferences { get; set; }

        public IRepositorioEntity<ThreadControl> ThreadControl { get; set; }

        /// <summary>
        /// Takes a configuration built elsewhere, lets the base store it, then adds this
        /// repository's mapping settings to it.
        /// </summary>
        public RepositoryPayments(ISessionFactoryManagerItem configuracion)
            : base(configuracion)
        {
            ConfigMapping();
        }
        public RepositoryPayments()
        {
            // keyFactory is the runtime type name, so a subclass yields a different key than
            // RepositoryPayments itself.
            Configuracion = new SessionFactoryManagerItem2() { keyConfiguracion = "repositorio_serv_payments", keyFactory = GetType().Name };
            Configuracion.useCache = true;
            // ConfigMapping reads and writes Configuracion, so it must run after the assignment
            // above.
            ConfigMapping();
        }

        protected override void ConfigMapping()
        {
            // Registers, by full name, the assembly that holds this class and the payment mapping
            // classes.
            Configuracion.AddLibreriaMapping(new string[] {
                Assembly.GetExecutingAssembly().FullName,
            });

            Configuracion.atributoMapping = new AttrPayments();
            Configuracion.CommandTimeout = 0;


            // The schema is set only when an XML configuration exists and its engine name begins
            // with SQL_SERVER. Otherwise esquema keeps its prior value, and the update methods add
            // a prefix only when that value is non-blank.
            if (Configuracion.configuracionXML != null && Configuracion.configuracionXML.MotorBD.StartsWith("SQL_SERVER"))
                Configuracion.esquema = "pay";
        }

        /// <summary>
        /// Metodo para insertar de forma multithread sin la necesidad de llamar al IdentityMap
        /// </summary>
        public void GrabarRegistroStateLess(object registro)
        {
            // Each call opens and disposes its own stateless session, so concurrent callers share
            // no session or first-level cache. The insert is sent at once, with no dirty checking
            // or cascades, and no transaction is opened here.
            using (IStatelessSession session = Factory.OpenStatelessSession())
            {
                session.Insert(registro);
            }
        }

        /// <summary>
        /// Metodo para grabar el registro de la transaccion
        /// </summary>
        public void GrabarTransaccion(object registro)
        {
            // Save goes through the repository's shared Session. With an identity key the INSERT
            // runs at once to obtain the id, while an assigned key may wait until the session
            // flushes.
            Session.Save(registro);
        }

        /// <summary>
        /// metodo para actualizar los campos del estado de la transacción
        /// </summary>
        public void UpdateTransaccion(TransactionStatus data)
        {
            // Example: an esquema of pay gives pay.payments_transaction_status; a null or blank
            // esquema gives the bare table name.
            string schema = string.IsNullOrWhiteSpace(this.Configuracion.esquema) ? "" : this.Configuracion.esquema + ".";
            // Native SQL bypasses the Session, so a TransactionStatus already loaded there keeps
            // its old values. fec_ult_estado takes the application clock, not a value from data.
            // If no row has this id_recaudo, nothing changes and no error is raised, because the
            // affected-row count is ignored.
            Session.CreateSQLQuery(string.Format(@"update {0}payments_transaction_status set fec_ult_estado = :fecha , cod_estado = :cod_estado, txt_response = :txt_response,
                                               xml_request =:xml_request where id_recaudo = :id_recaudo ", schema))
                           .SetParameters(new { fecha = DateTime.Now, data.cod_estado, data.txt_response, data.id_recaudo, data.xml_request })
                           .ExecuteUpdate();
        }

        /// <summary>
        /// Metodo para actualizar el resultado de la transaccion
        /// </summary>
        public void UpdateTransactionResult(TransactionResult data)
        {
            string schema = string.IsNullOrWhiteSpace(this.Configuracion.esquema) ? "" : this.Configuracion.esquema + ".";
            // Overwrites the listed columns with data's values. ammount and tax are not in the SET
            // list, so they keep what was first saved.
            Session.CreateSQLQuery(string.Format(@"update {0}payments_transaction_result set 
                                                    cod_respuesta = :cod_respuesta, message = :message, cod_aut = :cod_aut, franchise = :franchise,
                                                    Quotas = :Quotas, lastCard = :lastCard, date_transaction = :date_transaction, bank_code = :bank_code,
                                                    bank_name = :bank_name, service_code = :service_code, cycle_number = :cycle_number 
                                            where id_recaudo = :id_recaudo ", schema))
                           .SetParameters(new
                           {
                               data.cod_respuesta,
                               data.message,
                               data.cod_aut,
                               data.franchise,
                               data.Quotas,
                               data.lastCard,
                               data.date_transaction,
                               data.bank_code,
                               data.bank_name,
                               data.service_code,
                               data.cycle_number,
                               data.id_recaudo
                           })
                           .ExecuteUpdate();
        }

        /// <summary>
        /// Actualizar el estado de la transacción
        /// </summary>
        public void UpdateTransaccionStatus(TransactionStatus data)
        {
            string schema = string.IsNullOrWhiteSpace(this.Configuracion.esquema) ? "" : this.Configuracion.esquema + ".";
            // Besides the state fields, rewrites both sync groups and url_confirmacion;
            // xml_request is left untouched. fec_ult_estado, fec_estado_sync_pp and
            // fec_estado_sync_ec all take DateTime.Now, each read separately, so they can differ
            // by a few ticks, and the date values held in data are ignored.
            Session.CreateSQLQuery(string.Format(@"update {0}payments_transaction_status set fec_ult_estado = :fecha , cod_estado = :cod_estado, txt_response = :txt_response , 
                                                                                    cod_estado_sync_pp = :cod_estado_sync_pp, fec_estado_sync_pp = :fec_estado_sync_pp,
                                                                                    error_estado_sync_pp = :error_estado_sync_pp, cod_estado_sync_ec = :cod_estado_sync_ec,
                                                                                    fec_estado_sync_ec = :fec_estado_sync_ec, error_estado_sync_ec = :error_estado_sync_ec,
                                                                                    url_confirmacion = :url_confirmacion    
                                           where id_recaudo = :id_recaudo ", schema))
                           .SetParameters(new
                           {
                               fecha = DateTime.Now,
                               data.cod_estado,
                               data.txt_response,
                               data.id_recaudo,
                               data.cod_estado_sync_pp,
                               fec_estado_sync_pp = DateTime.Now,
                               data.error_estado_sync_pp,
                               data.cod_estado_sync_ec,
                               fec_estado_sync_ec = DateTime.Now,
                               data.error_estado_sync_ec,
                               data.url_confirmacion
                           })
                           .ExecuteUpdate();
        }

        /// <summary>
        ///  Actualizar el estado de la transacción y el Xml XmlRequestConfirmationMerchant
        /// </summary>
        public void UpdateResponsePP(TransactionStatus data)
        {
            string schema = string.IsNullOrWhiteSpace(this.Configuracion.esquema) ? "" : this.Configuracion.esquema + ".";
            // Runs the same statement as UpdateTransaccion and UpdateNotificationEc. The three are
            // separate copies, so editing one leaves the others unchanged.
            Session.CreateSQLQuery(string.Format(@"update {0}payments_transaction_status set fec_ult_estado = :fecha , cod_estado = :cod_estado, txt_response = :txt_response,
                                               xml_request =:xml_request where id_recaudo = :id_recaudo ", schema))
                           .SetParameters(new { fecha = DateTime.Now, data.cod_estado, data.txt_response, data.id_recaudo, data.xml_request })
                           .ExecuteUpdate();
        }

        /// <summary>
        /// Actualizar el estado de la transacción y el Xml Notification Ec
        /// </summary>
        public void UpdateNotificationEc(TransactionStatus data)
        {
            string schema = string.IsNullOrWhiteSpace(this.Configuracion.esquema) ? "" : this.Configuracion.esquema + ".";
            // Identical SQL to UpdateResponsePP; only the caller decides which XML ends up in
            // xml_request.
            Session.CreateSQLQuery(string.Format(@"update {0}payments_transaction_status set fec_ult_estado = :fecha , cod_estado = :cod_estado, txt_response = :txt_response,
                                               xml_request =:xml_request where id_recaudo = :id_recaudo ", schema))
                           .SetParameters(new { fecha = DateTime.Now, data.cod_estado, data.txt_response, data.id_recaudo, data.xml_request })
                           .ExecuteUpdate();
        }

    }
}
