// Plain stand-ins for the engine's packages that the game's scripts use, so they run here:
// UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.SceneManagement (the engine's own),
// TextMeshPro (TMPro) and Cinemachine. Only the members the scripts call.
using UnityEngine;

namespace UnityEngine.UI
{
    public sealed class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.EventSystems
{
    public sealed class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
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
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
    }
}

namespace TMPro
{
    /// <summary>Prints the object's name and its new text each time the text changes.</summary>
    public sealed class TextMeshProUGUI : Behaviour
    {
        string value;

        public string text
        {
            get => value;
            set
            {
                if (this.value == value) return;
                this.value = value;
                if (gameObject.inScene && !Engine.building) Engine.Log(gameObject.name + ": " + value);
            }
        }
    }
}

namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    /// <summary>Stands in for the camera brain too: the main camera takes this camera's place and lens each frame.</summary>
    public sealed class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow;
        public LensSettings m_Lens = new LensSettings { OrthographicSize = 5 };

        void LateUpdate()
        {
            var camera = Camera.main;
            if (camera == null) return;
            var p = transform.position;
            camera.transform.position = new Vector3(p.x, p.y, camera.transform.position.z);
            camera.orthographicSize = m_Lens.OrthographicSize;
        }
    }
}
