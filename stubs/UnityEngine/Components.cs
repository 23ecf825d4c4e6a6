// Stand-in for the Unity engine, not Unity's code: camera, renderers, animator, audio and grid.
// Nothing here draws or plays sound; each component keeps the state that the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // An orthographic camera over a screen of fixed pixel size.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// pixelWidth and pixelHeight are plain settable fields fixed at 1600 by 1000 here; in
        /// Unity they are read-only and come from the screen or render target.
        /// </summary>
        public int pixelWidth = 1600;
        public int pixelHeight = 1000;

        // The camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                // Unity's Camera.main skips disabled cameras; this stub returns the tagged
                // object's Camera whether or not it is enabled.
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - pixelWidth / 2f) * unitsPerPixel,
                c.y + (position.y - pixelHeight / 2f) * unitsPerPixel, c.z + position.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    // A blank placeholder: no art is shipped.
    public class Sprite : Object
    {
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> positions = new List<Vector3>();
        public Color startColor = Color.white;
        public Color endColor = Color.white;

        public int positionCount
        {
            get { return positions.Count; }
            set
            {
                while (positions.Count < value)
                    positions.Add(Vector3.zero);
                positions.RemoveRange(value, positions.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        AudioClip currentClip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        // Setting the clip stops playback, as in Unity.
        public AudioClip clip
        {
            get { return currentClip; }
            set { currentClip = value; isPlaying = false; }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    // Cells of size 1 from the grid object's position.
    public class GridLayout : Behaviour
    {
        public Vector3Int WorldToCell(Vector3 position)
        {
            Vector3 p = position - transform.position;
            return new Vector3Int((int)Math.Floor(p.x), (int)Math.Floor(p.y), (int)Math.Floor(p.z));
        }

        // The cell's corner.
        public Vector3 CellToWorld(Vector3Int cell)
        {
            return transform.position + new Vector3(cell.x, cell.y, cell.z);
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tilemap : GridLayout
    {
    }
}
