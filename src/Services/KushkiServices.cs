/*
 * Each instance gets its own RepositoryKushki from the private constructor through GetInstance.
 * Dispose releases that repository, and there are no other operations.
 */
using BRITEVEX.AdminPasarelas.DAO.Repositorios;
using System;

namespace BRITEVEX.AdminPasarelas.Services
{
    public class KushkiServices : IDisposable
    {
        private readonly RepositoryKushki repositorio;

        private KushkiServices()
        {
            repositorio = new RepositoryKushki();
        }

        public static KushkiServices GetInstance()
        {
            return new KushkiServices();
        }

        public void Dispose()
        {
            repositorio.Dispose();
        }
    }
}
