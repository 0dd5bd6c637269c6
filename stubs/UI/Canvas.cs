// Stand-in for Unity's Canvas, CanvasGroup, CanvasRenderer (UnityEngine), CanvasScaler and GraphicRaycaster (UnityEngine.UI), with the canvas update that runs layouts and mesh rebuilds (engine not available here).
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }

        public static void ForceUpdateCanvases()
        {
            CanvasUpdates.Run();
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public class CanvasRenderer : Component
    {
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight { get; set; }
    }

    public class GraphicRaycaster : UIBehaviour
    {
    }

    // What Unity does before drawing each frame (after LateUpdate) and in Canvas.ForceUpdateCanvases:
    // layout groups first, parents before children, then the meshes of the graphics marked dirty.
    internal static class CanvasUpdates
    {
        static readonly List<LayoutGroup> groups = new List<LayoutGroup>();
        static readonly List<Graphic> dirtyGraphics = new List<Graphic>();
        /// <summary>
        /// A single VertexHelper is shared by every rebuild, and the mesh it holds is passed
        /// nowhere; in Unity each Graphic hands its mesh to its own CanvasRenderer.
        /// </summary>
        static readonly VertexHelper mesh = new VertexHelper();
        static bool hooked;

        static void Hook()
        {
            if (hooked)
                return;
            hooked = true;
            EngineLoop.LateUpdating += Run;
            EngineLoop.Resetting += () => { groups.Clear(); dirtyGraphics.Clear(); };
        }

        internal static void Add(LayoutGroup group)
        {
            Hook();
            if (!groups.Contains(group))
                groups.Add(group);
        }

        internal static void Remove(LayoutGroup group)
        {
            groups.Remove(group);
        }

        internal static void MarkDirty(Graphic graphic)
        {
            Hook();
            if (!dirtyGraphics.Contains(graphic))
                dirtyGraphics.Add(graphic);
        }

        internal static void Run()
        {
            groups.RemoveAll(g => g == null);
            List<LayoutGroup> ordered = new List<LayoutGroup>(groups);
            ordered.Sort((a, b) => Depth(a.transform).CompareTo(Depth(b.transform)));
            foreach (LayoutGroup group in ordered)
                if (group != null && group.IsActive())
                    group.Rebuild(false);

            Graphic[] graphics = dirtyGraphics.ToArray();
            dirtyGraphics.Clear();
            foreach (Graphic graphic in graphics)
                if (graphic != null && graphic.IsActive())
                    graphic.Rebuild(mesh);
        }

        static int Depth(Transform t)
        {
            int depth = 0;
            for (Transform p = t.parent; p != null; p = p.parent)
                depth++;
            return depth;
        }
    }
}
