// Sustituto de PrileTia.DAO.ORM.NH.Infraestructura.Extenciones (libreria ORM que no sirve ningun registro):
// SetParameters, que pasa cada propiedad de un objeto anonimo como parametro con nombre de una consulta SQL.
using NHibernate;
using System.Reflection;

namespace PrileTia.DAO.ORM.NH.Infraestructura.Extenciones
{
    public static class QueryExtenciones
    {
        public static IQuery SetParameters(this IQuery query, object parametros)
        {
            foreach (PropertyInfo propiedad in parametros.GetType().GetProperties())
            {
                //el tipo se toma de la propiedad para que tambien los valores nulos lleven tipo
                query.SetParameter(propiedad.Name, propiedad.GetValue(parametros), NHibernateUtil.GuessType(propiedad.PropertyType));
            }
            return query;
        }
    }
}
