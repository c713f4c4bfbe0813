// Stand-in for a Facebook share plug-in (third-party, not rebuilt here): it shares nothing; it only shows or hides the share button.
using UnityEngine;

namespace GS
{
    public class FBManager : MonoBehaviour
    {
        private static FBManager instance;

        public GameObject shareBtn;

        /// <summary>Found with FindObjectOfType, cached while not destroyed.</summary>
        public static FBManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<FBManager>();
                }
                return instance;
            }
        }

        public bool EnableShareBtn
        {
            get { return shareBtn.activeSelf; }
            set { shareBtn.SetActive(value); }
        }
    }
}
