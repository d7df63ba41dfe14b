/*
 * Declares an empty ObleBex class that has only a parameterless constructor.
 */
using UnityEngine;

namespace ObleBex
{
    public class CNpcSign
    {
        public CNpcSign()
        {

        }
    }
}
