// Stand-in for the Unity engine's UI, TextMeshPro, video and audio components, and for the
// third-party Outline component: only what src/ and the start call. Nothing is drawn or heard; see
// README.md.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var listener in listeners.ToArray())
            {
                listener();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : MonoBehaviour
    {
        ToggleGroup toggleGroup;
        bool on;

        public ToggleGroup group
        {
            get => toggleGroup;
            set
            {
                toggleGroup = value;
                value.toggles.Add(this);
            }
        }

        /// <summary>
        /// Turning a toggle on turns the others of its group off.
        /// </summary>
        public bool isOn
        {
            get => on;
            set
            {
                on = value;
                if (value && toggleGroup != null)
                {
                    toggleGroup.toggles.ForEach(other => other.on = other == this);
                }
            }
        }
    }

    /// <summary>
    /// The base of what the UI draws: an image or a text.
    /// </summary>
    public class Graphic : MonoBehaviour
    {
    }

    public class Image : Graphic
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text { get; set; } = "";
    }

    public class TMP_Dropdown : MonoBehaviour
    {
        int selected;

        public List<string> options { get; } = new List<string>();

        /// <summary>
        /// Kept within the options.
        /// </summary>
        public int value
        {
            get => selected;
            set => selected = Math.Clamp(value, 0, Math.Max(0, options.Count - 1));
        }

        public void ClearOptions()
        {
            options.Clear();
            selected = 0;
        }

        public void AddOptions(List<string> newOptions)
        {
            options.AddRange(newOptions);
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : MonoBehaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler loopPointReached;
        public double length;

        double played = -1;

        public void Play()
        {
            played = 0;
        }

        void Update()
        {
            if (played < 0)
            {
                return;
            }
            played += Time.deltaTime;
            if (played >= length - 1e-6)
            {
                played = -1;
                loopPointReached?.Invoke(this);
            }
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// A clip plays until it is stopped; one-shots play beside it and stop with it.
    /// </summary>
    public class AudioSource : Behaviour
    {
        internal readonly List<AudioClip> oneShots = new List<AudioClip>();
        internal bool playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        public void Play()
        {
            playing = clip != null;
        }

        public void Stop()
        {
            playing = false;
            oneShots.Clear();
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShots.Add(clip);
        }
    }
}

/// <summary>
/// Stand-in for the third-party outline component: keeps its width and draws nothing.
/// </summary>
public class Outline : MonoBehaviour
{
    public float OutlineWidth { get; set; }
}
