/*
 * Stores and updates Kushki request and response records in the payments database through
 * NHibernate. Each constructor runs ConfigMapping after the base setup, which registers the
 * executing assembly's mappings with AttrKushki as the mapping attribute and sets the schema to
 * "pay" on SQL Server. The two update methods put that schema in front of their table names in raw
 * SQL and run on the repository's regular Session. New rows go through a short-lived stateless
 * session instead.
 */
using NHibernate;
using BRITEVEX.AdminPasarelas.Model;
using PrileTia.DAO.ORM.NH.Infraestructura.ConfigMappingORM;
using PrileTia.DAO.ORM.NH.Infraestructura.Extenciones;
using PrileTia.DAO.ORM.NH.Infraestructura.Repositorios.Base;
using System;
using System.Reflection;

namespace BRITEVEX.AdminPasarelas.DAO.Repositorios
{
    public class RepositoryKushki : RepositorioNHibernate2
    {
        /// <summary>
        /// Settable repositories for the two DTO types; this class never assigns them itself.
        /// </summary>
        public IRepositorioEntity<DTOs.KushkiDataRequestDTO> KushkiDataRequestDTO { get; set; }
        public IRepositorioEntity<DTOs.KushkiDataResponseDTO> KushkiDataResponseDTO { get; set; }

        public RepositoryKushki(ISessionFactoryManagerItem configuracion) : base(configuracion)
        {
            this.ConfigMapping();
        }

        /// <summary>
        /// Builds its own factory settings: configuration key "repositorio_bd_payments" and a
        /// factory key equal to the class name, "RepositoryKushki".
        /// </summary>
        public RepositoryKushki()
            : base(new SessionFactoryManagerItem2() { keyConfiguracion = "repositorio_bd_payments", keyFactory = typeof(RepositoryKushki).Name })
        {
            this.ConfigMapping();
        }

        /// <summary>
        /// The schema is set only when an XML configuration exists and its engine name starts with
        /// SQL_SERVER. Otherwise esquema keeps its prior value, and the update methods leave out
        /// the prefix if it is blank.
        /// </summary>
        protected override void ConfigMapping()
        {
            Configuracion.AddLibreriaMapping(Assembly.GetExecutingAssembly().FullName);
            Configuracion.atributoMapping = new DTOs.AttrKushki();
            Configuracion.CommandTimeout = 0; //while is executed no apply timeout            

            //set default schema to orm
            if (Configuracion.configuracionXML != null)
                if (Configuracion.configuracionXML.MotorBD.StartsWith("SQL_SERVER"))
                    Configuracion.esquema = "pay";
        }

        /// <summary>
        /// Opens a separate stateless session from the factory for this one insert and disposes it
        /// afterwards, so the record never enters the regular Session or its first-level cache.
        /// </summary>
        public void GrabarRegistroStateLess(Object registro)
        {
            using (IStatelessSession statelessSession = this.Factory.OpenStatelessSession())
            {
                statelessSession.Insert(registro);
            }
        }

        /// <summary>
        /// Updates token and fecha_rec on the row with a matching idRecaudo; fecha_rec is always
        /// the server's current time, not data.fecha_rec. With esquema "pay" the target is
        /// pay.kushki_datarequest; with a blank esquema it is kushki_datarequest.
        /// </summary>
        public void UpdateKushkiDataRequestDTO(DTOs.KushkiDataRequestDTO data)
        {
            string esquemaSP = string.IsNullOrWhiteSpace(Configuracion.esquema) ? "" : Configuracion.esquema + ".";

            this.Session.CreateSQLQuery(
                    string.Format(@"update {0}kushki_datarequest set token = :token, fecha_rec =:fecha_rec where idRecaudo = :idRecaudo ",
                    esquemaSP)
                ).SetParameters(new { 
                                        token = data.token, 
                                        fecha_rec = DateTime.Now,
                                        idRecaudo = data.idRecaudo
                                    }).ExecuteUpdate();
        }

        /// <summary>
        /// Same pattern for the response table: writes status, codTransaction, transactionCycle,
        /// transactionDate, bankId and codAuth by idRecaudo and stamps fec_proc with the current
        /// time. Fields such as token, code and message are not written.
        /// </summary>
        public void UpdateKushkiDataResponseDTO(DTOs.KushkiDataResponseDTO data)
        {
            string esquemaSP = string.IsNullOrWhiteSpace(Configuracion.esquema) ? "" : Configuracion.esquema + ".";

            this.Session.CreateSQLQuery(
                    string.Format(
                                 @"update {0}kushki_dataresponse set 
                                                    status = :status, codTransaction = :codTransaction, fec_proc = :fec_proc, 
                                                    transactionCycle = :transactionCycle,
                                                    transactionDate = :transactionDate, bankId = :bankId, 
                                                    codAuth = :codAuth
                                            where idRecaudo = :idRecaudo ", esquemaSP)
                ).SetParameters(new {
                                        status = data.status,
                                        codTransaction = data.codTransaction,
                                        fec_proc = DateTime.Now,
                                        transactionCycle = data.transactionCycle,
                                        transactionDate = data.transactionDate,
                                        bankId = data.bankId,
                                        codAuth = data.codAuth,
                                        idRecaudo = data.idRecaudo
                                    }).ExecuteUpdate();
        }
    }
}
