/*
 * Keeps one persistent GameService object that exposes the Ads, Analytics, Rate and Store
 * components on its own GameObject. Awake removes later copies, destroys any UniWebViewManager
 * object on Android, and then stores the instance before looking up the components.
 */
namespace Service {
    using Data;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    /// <summary>
    /// The negative order runs this Awake before scripts with the default order, so Instance is set
    /// before they read it.
    /// </summary>
    [DefaultExecutionOrder(-100)]
    public class GameService : MonoBehaviour {
        private static GameService instance;

        public static GameService Instance {
            get { return instance; }
            private set { instance = value; }
        }
        public Ads Ads { get; private set; }
        public Analytics Analytics { get; private set; }
        public Rate Rate { get; private set; }
        public Store Store { get; private set; }

        private void Awake() {
            // A later copy destroys its whole GameObject and returns before Instance or any
            // reference is touched.
            if (Instance != null) {
                Destroy(gameObject);
                return;
            }
            if (Application.platform == RuntimePlatform.Android) {
                var webViewManager = FindObjectOfType<UniWebViewManager>();
                if (webViewManager != null) {
                    Destroy(webViewManager.gameObject);
                }
            }

            MakeServicePersistent();

            GetReferences();
        }

        private void MakeServicePersistent() {
            Instance = this;
            DontDestroyOnLoad(this);
        }

        /// <summary>
        /// Each lookup covers only this GameObject; a missing component leaves its property null.
        /// </summary>
        private void GetReferences() {
            Ads = gameObject.GetComponent<Ads>();
            Analytics = gameObject.GetComponent<Analytics>();
            Rate = gameObject.GetComponent<Rate>();
            Store = gameObject.GetComponent<Store>();
        }
    }
}
