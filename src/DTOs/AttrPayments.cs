/*
 * Empty attribute class with no members or usage restrictions.
 */
using System;

namespace BRITEVEX.AdminPasarelas.DTOs
{
    public class AttrPayments : Attribute
    {
    }
}
