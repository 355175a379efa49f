// A stand-in for the Unity engine, not the engine: physics, renderers, sound and the camera that prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class TrailRenderer : Renderer
    {
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public int sortingOrder;
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class ParticleSystem : Component
    {
        Color color = new Color(1, 1, 1);

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public Color startColor
            {
                get => system.color;
                set => system.color = value;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only prints the clip's name to standard error and ignores position and volume, whereas
        /// Unity plays the sound.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            Console.Error.WriteLine("sound: " + clip.name);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.all.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();

        /// <summary>
        /// Only subtracts the camera position, whereas Unity projects the point into pixel
        /// coordinates.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position - transform.position;
        }

        /// <summary>
        /// Prints text instead of drawing as Unity does: each enabled sprite shows as the first
        /// letter of its sprite name at its rounded x and y, and the higher sortingOrder wins a
        /// shared cell. Text contents and Slider values follow.
        /// </summary>
        public void Render()
        {
            List<Component> shown = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            Dictionary<(int, int), SpriteRenderer> cells = new Dictionary<(int, int), SpriteRenderer>();
            foreach (SpriteRenderer r in shown.OfType<SpriteRenderer>().Where(r => r.enabled && r.sprite))
            {
                (int, int) cell = (Mathf.RoundToInt(r.transform.position.x), Mathf.RoundToInt(r.transform.position.y));
                if (!cells.TryGetValue(cell, out SpriteRenderer under) || under.sortingOrder <= r.sortingOrder)
                {
                    cells[cell] = r;
                }
            }
            if (cells.Count > 0)
            {
                int left = cells.Keys.Min(c => c.Item1), right = cells.Keys.Max(c => c.Item1);
                for (int y = cells.Keys.Max(c => c.Item2); y >= cells.Keys.Min(c => c.Item2); y--)
                {
                    Console.WriteLine(string.Concat(Enumerable.Range(left, right - left + 1).Select(x => cells.TryGetValue((x, y), out SpriteRenderer r) ? r.sprite.name[0] : ' ')));
                }
            }
            foreach (Text t in shown.OfType<Text>().Where(t => !string.IsNullOrEmpty(t.text)))
            {
                Console.WriteLine(t.gameObject.name + ": " + t.text);
            }
            foreach (Slider s in shown.OfType<Slider>())
            {
                Transform root = s.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                Console.WriteLine($"{root.gameObject.name} ({Mathf.RoundToInt(root.position.x)},{Mathf.RoundToInt(root.position.y)}) {s.value}/{s.maxValue}");
            }
        }
    }
}
