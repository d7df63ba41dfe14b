/*
 * Both overloads negate x and z and keep y, a 180° turn about the y axis: (1, 2, 3) becomes (-1,
 * 2, -3).
 */
using UnityEngine;

namespace ObleBex    
{
    public static class CConvertVector
    {
        static public Vector3 VectorToServer(Vector3 convetvector_)
        {
            return new Vector3(-convetvector_.x,convetvector_.y, -convetvector_.z);
        }

        static public Vector3 VectorToServer(float convetX_, float convetY_, float convetZ_)
        {
            return new Vector3(-convetX_, convetY_, -convetZ_);
        }


    }
}
