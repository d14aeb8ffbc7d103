// A stand-in for the Unity engine: the UI image, UnityEvent and scene manager that src/ calls, plus
// UnityEvent.AddListener and SceneManager.GetActiveScene for the host.
using System.Collections;

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI image. There is no canvas renderer here, so CrossFadeAlpha fades color's alpha.
    /// </summary>
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => StartCoroutine(Fade(alpha, duration));

        private IEnumerator Fade(float alpha, float duration)
        {
            float from = color.a;
            for (float elapsed = 0; elapsed < duration;)
            {
                yield return null;
                elapsed += Time.deltaTime;
                color.a = Mathf.Lerp(from, alpha, elapsed / duration);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene active = new Scene { name = "Level" };

        /// <summary>Replaces the current scene: its objects are gone.</summary>
        public static void LoadScene(string sceneName)
        {
            Host.scene = new();
            active = new Scene { name = sceneName };
        }

        public static Scene GetActiveScene() => active;
    }
}
