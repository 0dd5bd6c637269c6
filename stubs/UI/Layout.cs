// Stand-in for Unity's UI layout (engine not available here): UnityEngine.TextAnchor and RectOffset, UnityEngine.UI.LayoutGroup, GridLayoutGroup and LayoutRebuilder. The grid really places its active children.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight,
        MiddleLeft, MiddleCenter, MiddleRight,
        LowerLeft, LowerCenter, LowerRight
    }

    [System.Serializable]
    public class RectOffset
    {
        public RectOffset() { }

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        RectOffset _padding = new RectOffset();
        TextAnchor _childAlignment;
        bool _dirty = true;
        List<RectTransform> _laidOut = new List<RectTransform>();
        Vector2 _laidOutSize;

        public RectOffset padding { get { return _padding; } set { SetProperty(ref _padding, value); } }
        public TextAnchor childAlignment { get { return _childAlignment; } set { SetProperty(ref _childAlignment, value); } }

        protected RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>
        /// Marks the group dirty even when the value is unchanged; Unity's LayoutGroup skips the
        /// update for an equal value.
        /// </summary>
        protected void SetProperty<T>(ref T field, T value)
        {
            field = value;
            SetDirty();
        }

        internal void SetDirty()
        {
            _dirty = true;
        }

        protected override void OnEnable()
        {
            CanvasUpdates.Add(this);
            SetDirty();
        }

        protected override void OnDisable()
        {
            CanvasUpdates.Remove(this);
        }

        // Lays out again when forced, when marked dirty, or when the active children or the group's size changed
        // (what Unity learns from its child, enable and dimension messages).
        internal void Rebuild(bool force)
        {
            List<RectTransform> children = new List<RectTransform>();
            Transform t = transform;
            for (int i = 0; i < t.childCount; i++)
            {
                RectTransform child = t.GetChild(i) as RectTransform;
                // Every active RectTransform child is laid out; Unity also leaves out children
                // whose LayoutElement has ignoreLayout set.
                if (child != null && child.gameObject.activeInHierarchy)
                    children.Add(child);
            }
            Vector2 size = rectTransform.rect.size;
            if (!force && !_dirty && size == _laidOutSize && SameChildren(children))
                return;
            _dirty = false;
            _laidOut = children;
            _laidOutSize = size;
            LayOut(children, size);
        }

        bool SameChildren(List<RectTransform> children)
        {
            if (children.Count != _laidOut.Count)
                return false;
            for (int i = 0; i < children.Count; i++)
                if (children[i] != _laidOut[i])
                    return false;
            return true;
        }

        internal abstract void LayOut(List<RectTransform> children, Vector2 size);

        // Where the block of cells starts on an axis (0 = from the left, 1 = from the top), after padding and alignment.
        internal float GetStartOffset(int axis, float requiredWithoutPadding, float available)
        {
            float required = requiredWithoutPadding + (axis == 0 ? _padding.horizontal : _padding.vertical);
            float alignment = (axis == 0 ? (int)_childAlignment % 3 : (int)_childAlignment / 3) * 0.5f;
            return (axis == 0 ? _padding.left : _padding.top) + (available - required) * alignment;
        }

        // Anchors the child to the group's upper-left corner and puts its cell at pos (measured right and down) with the given size.
        internal static void SetChild(RectTransform child, float posX, float posY, Vector2 size)
        {
            child.anchorMin = new Vector2(0f, 1f);
            child.anchorMax = new Vector2(0f, 1f);
            child.sizeDelta = size;
            Vector2 pivot = child.pivot;
            child.anchoredPosition = new Vector2(posX + size.x * pivot.x, -posY - size.y * (1f - pivot.y));
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        Corner _startCorner;
        Axis _startAxis;
        Vector2 _cellSize = new Vector2(100f, 100f);
        Vector2 _spacing;
        Constraint _constraint;
        int _constraintCount = 2;

        public Corner startCorner { get { return _startCorner; } set { SetProperty(ref _startCorner, value); } }
        public Axis startAxis { get { return _startAxis; } set { SetProperty(ref _startAxis, value); } }
        public Vector2 cellSize { get { return _cellSize; } set { SetProperty(ref _cellSize, value); } }
        public Vector2 spacing { get { return _spacing; } set { SetProperty(ref _spacing, value); } }
        public Constraint constraint { get { return _constraint; } set { SetProperty(ref _constraint, value); } }
        public int constraintCount { get { return _constraintCount; } set { SetProperty(ref _constraintCount, System.Math.Max(1, value)); } }

        internal override void LayOut(List<RectTransform> children, Vector2 size)
        {
            int n = children.Count;
            if (n == 0)
                return;

            int columns, rows;
            if (_constraint == Constraint.FixedColumnCount)
            {
                columns = _constraintCount;
                rows = (n + columns - 1) / columns;
            }
            else if (_constraint == Constraint.FixedRowCount)
            {
                rows = _constraintCount;
                columns = (n + rows - 1) / rows;
            }
            else
            {
                columns = CellsThatFit(size.x - padding.horizontal, _cellSize.x, _spacing.x);
                rows = CellsThatFit(size.y - padding.vertical, _cellSize.y, _spacing.y);
            }

            // Cells used: the main axis fills first, and no more lines than the children need.
            int perLine = _startAxis == Axis.Horizontal ? columns : rows;
            int lines = n / perLine + (n % perLine > 0 ? 1 : 0);
            int usedX, usedY;
            if (_startAxis == Axis.Horizontal)
            {
                usedX = System.Math.Min(columns, n);
                usedY = System.Math.Max(1, System.Math.Min(rows, lines));
            }
            else
            {
                usedY = System.Math.Min(rows, n);
                usedX = System.Math.Max(1, System.Math.Min(columns, lines));
            }

            float startX = GetStartOffset(0, usedX * _cellSize.x + (usedX - 1) * _spacing.x, size.x);
            float startY = GetStartOffset(1, usedY * _cellSize.y + (usedY - 1) * _spacing.y, size.y);
            bool fromRight = _startCorner == Corner.UpperRight || _startCorner == Corner.LowerRight;
            bool fromBottom = _startCorner == Corner.LowerLeft || _startCorner == Corner.LowerRight;

            for (int i = 0; i < n; i++)
            {
                int x = _startAxis == Axis.Horizontal ? i % perLine : i / perLine;
                int y = _startAxis == Axis.Horizontal ? i / perLine : i % perLine;
                if (fromRight)
                    x = usedX - 1 - x;
                if (fromBottom)
                    y = usedY - 1 - y;
                SetChild(children[i], startX + (_cellSize.x + _spacing.x) * x, startY + (_cellSize.y + _spacing.y) * y, _cellSize);
            }
        }

        static int CellsThatFit(float space, float cell, float spacing)
        {
            if (cell + spacing <= 0f)
                return int.MaxValue;
            return System.Math.Max(1, (int)System.Math.Floor((space + spacing + 0.001f) / (cell + spacing)));
        }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            // Only LayoutGroup components are rebuilt; Unity's rebuild also recalculates preferred
            // sizes and runs other layout controllers such as ContentSizeFitter.
            foreach (LayoutGroup group in layoutRoot.GetComponentsInChildren<LayoutGroup>())
                group.Rebuild(true);
        }

        public static void MarkLayoutForRebuild(RectTransform rect)
        {
            // Marks the groups on rect and below it; Unity walks up from rect to the outermost
            // enclosing layout group and queues that root instead.
            foreach (LayoutGroup group in rect.GetComponentsInChildren<LayoutGroup>())
                group.SetDirty();
        }
    }
}
