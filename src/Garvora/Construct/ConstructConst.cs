/*
 * Holds a debug switch and shared camera-angle values.
 */
using System;
using UnityEngine;

namespace Garvora.Construct
{
    [Serializable]
    public class ConstructConst
    {
        public const bool IsDebug = true;
        
        public static float CameraDegree = 30f; //相机视角的俯视角度

        /// <summary>
        /// Computed once at class initialisation, giving sin 30° = 0.5; changing CameraDegree later
        /// does not update it.
        /// </summary>
        public static float CameraSin = Mathf.Sin(CameraDegree * Mathf.Deg2Rad); //相机视角的俯视角正弦
    }
}
