// Sustituto de PrileTia.DAO.ORM.NH.Infraestructura.ConfigMappingORM (libreria ORM que no sirve ningun registro):
// solo la configuracion que leen y escriben los repositorios de BRITEVEX.AdminPasarelas.
using System;
using System.Collections.Generic;
using System.Configuration;

namespace PrileTia.DAO.ORM.NH.Infraestructura.ConfigMappingORM
{
    public interface ISessionFactoryManagerItem
    {
        /// <summary>nombre de la cadena de conexion en el archivo de configuracion</summary>
        string keyConfiguracion { get; set; }
        /// <summary>llave con la que se guarda el session factory, que se construye una sola vez</summary>
        string keyFactory { get; set; }
        bool useCache { get; set; }
        /// <summary>solo se mapean las clases de las librerias que llevan este atributo</summary>
        Attribute atributoMapping { get; set; }
        int CommandTimeout { get; set; }
        string esquema { get; set; }
        List<string> libreriasMapping { get; }
        ConfiguracionXML configuracionXML { get; }
        void AddLibreriaMapping(params string[] librerias);
    }

    public class ConfiguracionXML
    {
        /// <summary>providerName de la cadena de conexion (POSTGRESQL, SQL_SERVER...)</summary>
        public string MotorBD { get; set; }
        public string CadenaConexion { get; set; }
    }

    public class SessionFactoryManagerItem2 : ISessionFactoryManagerItem
    {
        public string keyConfiguracion { get; set; }
        public string keyFactory { get; set; }
        public bool useCache { get; set; }
        public Attribute atributoMapping { get; set; }
        public int CommandTimeout { get; set; }
        public string esquema { get; set; }
        public List<string> libreriasMapping { get; } = new List<string>();

        public ConfiguracionXML configuracionXML
        {
            get
            {
                ConnectionStringSettings conexion = ConfigurationManager.ConnectionStrings[keyConfiguracion];
                return conexion == null ? null : new ConfiguracionXML { MotorBD = conexion.ProviderName, CadenaConexion = conexion.ConnectionString };
            }
        }

        public void AddLibreriaMapping(params string[] librerias)
        {
            libreriasMapping.AddRange(librerias);
        }
    }
}
