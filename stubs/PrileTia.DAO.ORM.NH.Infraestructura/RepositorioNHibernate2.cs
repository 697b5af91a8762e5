// Sustituto de PrileTia.DAO.ORM.NH.Infraestructura.Repositorios.Base (libreria ORM que no sirve ningun registro):
// el repositorio base sobre NHibernate y FluentNHibernate, con solo lo que usan los repositorios de BRITEVEX.AdminPasarelas.
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate;
using NHibernate.Linq;
using PrileTia.DAO.ORM.NH.Infraestructura.ConfigMappingORM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PrileTia.DAO.ORM.NH.Infraestructura.Repositorios.Base
{
    public interface IRepositorioEntity<T> where T : class
    {
        T Obtener(object id);
        IQueryable<T> Listar();
    }

    public class RepositorioEntity<T> : IRepositorioEntity<T> where T : class
    {
        private readonly RepositorioNHibernate2 repositorio;

        public RepositorioEntity(RepositorioNHibernate2 repositorio)
        {
            this.repositorio = repositorio;
        }

        public T Obtener(object id)
        {
            return repositorio.Session.Get<T>(id);
        }

        public IQueryable<T> Listar()
        {
            return repositorio.Session.Query<T>();
        }
    }

    public abstract class RepositorioNHibernate2 : IDisposable
    {
        private static readonly Dictionary<string, ISessionFactory> factories = new Dictionary<string, ISessionFactory>();
        private ISession session;

        public ISessionFactoryManagerItem Configuracion { get; set; }

        protected RepositorioNHibernate2()
        {
            //cada propiedad IRepositorioEntity<T> de la subclase queda lista para consultar T
            foreach (PropertyInfo propiedad in GetType().GetProperties())
            {
                Type tipo = propiedad.PropertyType;
                if (tipo.IsGenericType && tipo.GetGenericTypeDefinition() == typeof(IRepositorioEntity<>))
                {
                    propiedad.SetValue(this, Activator.CreateInstance(typeof(RepositorioEntity<>).MakeGenericType(tipo.GetGenericArguments()), this));
                }
            }
        }

        protected RepositorioNHibernate2(ISessionFactoryManagerItem configuracion) : this()
        {
            Configuracion = configuracion;
        }

        protected abstract void ConfigMapping();

        public ISessionFactory Factory
        {
            get
            {
                lock (factories)
                {
                    ISessionFactory factory;
                    if (!factories.TryGetValue(Configuracion.keyFactory, out factory))
                    {
                        factory = CrearFactory();
                        factories.Add(Configuracion.keyFactory, factory);
                    }
                    return factory;
                }
            }
        }

        public ISession Session
        {
            get
            {
                if (session == null)
                {
                    session = Factory.OpenSession();
                }
                return session;
            }
        }

        private ISessionFactory CrearFactory()
        {
            ConfiguracionXML configuracionXML = Configuracion.configuracionXML;
            if (configuracionXML == null)
            {
                throw new InvalidOperationException("No existe la cadena de conexion " + Configuracion.keyConfiguracion);
            }
            if (!configuracionXML.MotorBD.StartsWith("POSTGRESQL"))
            {
                throw new NotSupportedException("Motor de base de datos no soportado: " + configuracionXML.MotorBD);
            }

            PostgreSQLConfiguration baseDatos = PostgreSQLConfiguration.PostgreSQL82.ConnectionString(configuracionXML.CadenaConexion);
            if (!string.IsNullOrWhiteSpace(Configuracion.esquema))
            {
                baseDatos.DefaultSchema(Configuracion.esquema);
            }

            Type atributo = Configuracion.atributoMapping.GetType();
            return Fluently.Configure()
                .Database(baseDatos)
                .Mappings(m => Configuracion.libreriasMapping
                    .SelectMany(libreria => Assembly.Load(libreria).GetTypes())
                    .Where(tipo => tipo.IsDefined(atributo, false))
                    .ToList()
                    .ForEach(tipo => m.FluentMappings.Add(tipo)))
                .ExposeConfiguration(cfg => cfg.SetProperty(NHibernate.Cfg.Environment.CommandTimeout, Configuracion.CommandTimeout.ToString()))
                .BuildSessionFactory();
        }

        public void Dispose()
        {
            if (session != null)
            {
                session.Dispose();
            }
        }
    }
}
