// Náhrada za Unity engine (stand-in): UI (obrázky, tlačítka, posuvník, texty TextMeshPro), události,
// scény, navigace, mixér a 2D světlo.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        // Nová hodnota zavolá posluchače
        public float value
        {
            get { return current; }
            set
            {
                // There are no minValue or maxValue limits and no clamping. A Unity Slider clamps
                // to its range, which is 0 to 1 by default.
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    // Načtení scény proběhne na konci snímku
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            // An unknown name gives FindIndex a result of -1, which leaves pendingScene at -1, so
            // nothing loads and nothing is logged. Unity logs an error instead.
            LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.scenes[Engine.activeScene].name, buildIndex = Engine.activeScene };
        }
    }
}

namespace UnityEngine.AI
{
    // Bez navigační sítě: jde rovně k cíli rychlostí speed
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        public bool updateRotation;
        public bool updateUpAxis;
        public Vector3 velocity;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal override void PhysicsStep()
        {
            velocity = Vector3.zero;
            if (destination == null || isStopped) return;
            Vector3 toTarget = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            if (toTarget.magnitude <= step)
            {
                transform.position = destination.Value;
                return;
            }
            transform.position += toTarget.normalized * step;
            velocity = toTarget.normalized * speed;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity = 1f;
        public float pointLightOuterRadius = 1f;
        public Color color = new Color(1, 1, 1);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
