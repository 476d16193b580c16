/*
 * Holds build flags as a ScriptableObject asset created from the BuildConfig menu entry, with each
 * flag set in the inspector and exposed read-only to code.
 */
namespace Settings {
    using Managers;
    using UnityEngine;

    [CreateAssetMenu(fileName = "NewBuildConfig", menuName = "BuildConfig")]
    public class BuildConfig : ScriptableObject {
        [SerializeField] bool isSteamBuild;
        public bool IsSteamBuild {
            get { return isSteamBuild; }
        }

        [SerializeField] bool hasSteamDemoAppID;
        public bool HasSteamDemoAppID {
            get { return hasSteamDemoAppID; }
        }

        [SerializeField] bool isInDebugMode;
        public bool IsInDebugMode {
            get { return isInDebugMode; }
        }
    }
}
