/*
 * Declares an empty marker attribute, visible only inside this assembly.
 */
using System;

namespace SELDANIA.Model
{
    class RequiredAttribute : Attribute
    {
    }
}
