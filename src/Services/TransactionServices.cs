/*
 * Wraps one RepositoryPayments per instance. Every insert goes through GrabarRegistroStateLess,
 * updates go to the repository's update methods, and reads either fetch one entity by idRecaudo
 * with Obtener or filter a Listar() query by id_recaudo. GetInstance never reuses an object, so
 * each caller owns the repository it gets and must call Dispose to release it.
 */
using BRITEVEX.AdminPasarelas.DAO.Repositorios;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.AdminPasarelas.Services
{
    public class TransactionServices : IDisposable
    {
        /// <summary>
        /// This is the only state the service holds. It is created in the constructor and released
        /// in Dispose, so it must not be used after Dispose.
        /// </summary>
        private readonly RepositoryPayments repositorio;

        private TransactionServices()
        {
            repositorio = new RepositoryPayments();
        }

        /// <summary>
        /// Cada instancia tiene su propia sesion, pues los hilos de confirmacion tambien la usan
        /// </summary>
        public static TransactionServices GetInstance()
        {
            return new TransactionServices();
        }

        public void Dispose()
        {
            repositorio.Dispose();
        }

        /// <summary>
        /// All six Insert methods pass their entity unchanged to the same repository call and
        /// differ only in the entity type.
        /// </summary>
        public void InsertTransactionRequest(TransactionRequest data)
        {
            repositorio.GrabarRegistroStateLess(data);
        }

        public void InsertTransactionStatus(TransactionStatus data)
        {
            repositorio.GrabarRegistroStateLess(data);
        }

        public void InsertTransactionRequestDetails(TransactionRequestDetails data)
        {
            repositorio.GrabarRegistroStateLess(data);
        }

        public void InsertTransactionRequestReferences(TransactionRequestReferences data)
        {
            repositorio.GrabarRegistroStateLess(data);
        }

        public void InsertTransactionResult(TransactionResult data)
        {
            repositorio.GrabarRegistroStateLess(data);
        }

        public void InsertThreadControl(ThreadControl data)
        {
            repositorio.GrabarRegistroStateLess(data);
        }

        /// <summary>
        /// Only these five fields are set on a fresh TransactionStatus, and every other field keeps
        /// its default (null or 0). UpdateTransaccion decides which columns that overwrites.
        /// </summary>
        public void UpdateTransaction(string idRecaudo, int codEstado, string xmlRequest, string txtResponse, string txtConfirmation)
        {
            repositorio.UpdateTransaccion(new TransactionStatus()
            {
                id_recaudo = idRecaudo,
                cod_estado = codEstado,
                xml_request = xmlRequest,
                txt_response = txtResponse,
                txt_confirmation = txtConfirmation
            });
        }

        /// <summary>
        /// This overload passes the caller's whole entity to a different repository method,
        /// UpdateTransaccionStatus, not UpdateTransaccion.
        /// </summary>
        public void UpdateTransaction(TransactionStatus data)
        {
            repositorio.UpdateTransaccionStatus(data);
        }

        public void UpdateTransactionResult(TransactionResult data)
        {
            repositorio.UpdateTransactionResult(data);
        }

        public TransactionStatus GetTransactionStatus(string idRecaudo)
        {
            return repositorio.TransactionsStatus.Obtener(idRecaudo);
        }

        public TransactionResult GetTransactionResult(string idRecaudo)
        {
            return repositorio.TransactionResults.Obtener(idRecaudo);
        }

        public TransactionRequest GetTransactionRequest(string idRecaudo)
        {
            return repositorio.TransactionRequest.Obtener(idRecaudo);
        }

        /// <summary>
        /// Sorting by id_reference before projecting returns the references in their stored order,
        /// so a caller can compare them with a list in that order. With no matching rows the result
        /// is an empty list.
        /// </summary>
        public List<string> GetTransactionRequestReferencesLst(string idRecaudo)
        {
            return repositorio.TransactionRequestReferences.Listar()
                .Where(r => r.id_recaudo == idRecaudo)
                .OrderBy(r => r.id_reference)
                .Select(r => r.reference)
                .ToList();
        }

        /// <summary>
        /// There is no OrderBy here, so the order of the details is whatever the query returns.
        /// </summary>
        public List<TransactionRequestDetails> GetTransactionRequestDetails(string idRecaudo)
        {
            return repositorio.TransactionRequestDetails.Listar()
                .Where(d => d.id_recaudo == idRecaudo)
                .ToList();
        }
    }
}
