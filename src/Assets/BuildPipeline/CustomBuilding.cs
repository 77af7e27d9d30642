/*
 * Declares two parameterless static methods whose bodies do nothing when called.
 */
using UnityEngine;

namespace Assets.BuildPipeline
{
    public class CustomBuilding
    {
        public static void BuildGame()
        {
        }
        public static void CreateMaterial()
        {
        }
    }
}
