/*
 * Empty marker attribute, handed to RepositoryKushki as its mapping attribute.
 */
using System;

namespace BRITEVEX.AdminPasarelas.DTOs
{
    public class AttrKushki : Attribute
    {
    }
}
