/*
 * Holds a pair of values of any type with no checks; both start as null and are typed object, so a
 * reader must cast each back to its own type.
 */
using System;

namespace AppObjectsAndFunctions
{
    // Two values kept together
    public class AppGenericObject
    {
        private Object genericObject1;
        private Object genericObject2;

        public AppGenericObject()
        {
        }

        public Object GenericObject1
        {
            get { return genericObject1; }
            set { genericObject1 = value; }
        }

        public Object GenericObject2
        {
            get { return genericObject2; }
            set { genericObject2 = value; }
        }
    }
}
