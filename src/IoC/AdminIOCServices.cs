/*
 * Builds the static Autofac container, registering KushkiServices and TransactionServices through
 * their GetInstance factories; Register must run before anything resolves from Container.
 */
using Autofac;
using BRITEVEX.AdminPasarelas.DAO.Repositorios;
using BRITEVEX.AdminPasarelas.Services;
using PrileTia.DAO.ORM.NH.Infraestructura.Repositorios.Base;
using System.ServiceModel.Web;
using System.Web;

namespace BRITEVEX.AdminPasarelas.IoC
{
    public class AdminIOCServices
    {
        public static IContainer Container { get; set; }
        public static void Register()
        {
            var builder = new ContainerBuilder();

            // Each resolution calls GetInstance, and OnRelease disposes the resolved object when
            // the lifetime scope that owns it ends.
            builder
                .Register(c => KushkiServices.GetInstance())
                .OnRelease(c=> c.Dispose())
                .AsSelf();
            builder
                .Register(c => TransactionServices.GetInstance())
                .OnRelease(c => c.Dispose())
                .AsSelf();
            Container = builder.Build();
        }
    }
}
