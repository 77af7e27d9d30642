using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Assets.BuildPipeline
{
    public class BuildPipelineGameData : ScriptableObject
    {
        public const string BuildPipeline_GameData = "BuildPipelineGameData";
        public const string GameDataExtension = ".asset";

        /// <summary>
        /// Folder for where the game data will be stored, relative to Assets folder.
        /// </summary>
        public const string PATH = "Assets/Config/";
        /// <summary>
        /// Holds the name of the Game, it's used for Player Settings, for generating the 'BuildInformation.cs' class and anywhere else where the game name would be needed in the future
        /// GameName = e.g. SyneVo
        /// </summary>
        public string GameName = "Rummyboard";
        /// <summary>
        /// All the Scenes included in the Build 
        /// (ordered) items will be appended to this array in the same order in which they are set
        /// </summary>
        [Tooltip("Make sure these are Scenes from the project")]
        public Object[] Scenes;

        private static BuildPipelineGameData _instance;
        public static BuildPipelineGameData Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Resources.Load(BuildPipeline_GameData) as BuildPipelineGameData;

                    if (_instance == null)
                    {
                        _instance = ScriptableObject.CreateInstance<BuildPipelineGameData>();
                    }
                }

                return _instance;
            }

            set { _instance = value; }
        }
    }
}
