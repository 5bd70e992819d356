using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CLaunch2
{
    /// <summary>
    /// ListView with row selection, moving, deleting and check helpers, plus extra drag events
    /// raised alongside the normal ones.
    /// </summary>
    public class ListViewEx : ListView
    {
        /// <summary>
        /// Set by the owner's MouseDown on a double click; its ItemCheck handler reads and clears it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DoubleClickFlag { get; set; }

        /// <summary>
        /// ドラッグ画像用のイメージリスト
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ImageList DragImageList { get { return _DragImageList; } }
        private ImageList _DragImageList;

        public event ItemDragEventHandler OnItemDragEx;
        public event DragEventHandler OnDragEnterEx;
        public event QueryContinueDragEventHandler OnQueryContinueDragEx;
        public event DragEventHandler OnDragDropEx;

        /// <summary>
        /// While rows are moved they are removed and inserted again; ItemCheck is not passed on
        /// then, so the owners' "revert check" handlers cannot change the moved rows.
        /// </summary>
        private bool _Moving = false;

        public ListViewEx()
        {
            _DragImageList = new ImageList();
            _DragImageList.ColorDepth = ColorDepth.Depth32Bit;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _DragImageList != null)
            {
                _DragImageList.Dispose();
                _DragImageList = null;
            }
            base.Dispose(disposing);
        }

        #region ドラッグイベント

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            OnItemDragEx?.Invoke(this, e);
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            OnDragEnterEx?.Invoke(this, drgevent);
        }

        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
            base.OnQueryContinueDrag(qcdevent);
            OnQueryContinueDragEx?.Invoke(this, qcdevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            OnDragDropEx?.Invoke(this, drgevent);
        }

        /// <summary>
        /// The row whose check change an ItemCheck handler refused (NewValue changed), and the state
        /// it keeps. Windows' list view does not apply such a change; Mono's applies it anyway and
        /// then raises ItemChecked, where it is undone.
        /// </summary>
        private int _RefusedIndex = -1;
        private bool _RefusedKeep;
        private bool _Reverting = false;

        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            if (_Moving || _Reverting)
            {
                return;
            }
            CheckState asked = ice.NewValue;
            base.OnItemCheck(ice);
            _RefusedIndex = (ice.NewValue != asked) ? ice.Index : -1;
            _RefusedKeep = (ice.NewValue == CheckState.Checked);
        }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            if (_Reverting)
            {
                return;
            }
            if (e.Item.Index == _RefusedIndex && e.Item.Checked != _RefusedKeep)
            {
                _RefusedIndex = -1;
                _Reverting = true;
                try { e.Item.Checked = _RefusedKeep; }
                finally { _Reverting = false; }
                return;
            }
            base.OnItemChecked(e);
        }

        #endregion

        #region 選択

        /// <summary>
        /// 指定indexのアイテムを選択（範囲外は無視）
        /// </summary>
        public void SelectItem(int index)
        {
            if (index < 0 || Items.Count <= index)
            {
                return;
            }
            SelectItem(Items[index]);
        }

        /// <summary>
        /// 指定アイテムを選択して表示
        /// </summary>
        public void SelectItem(ListViewItem lvi)
        {
            if (lvi == null || lvi.ListView != this)
            {
                return;
            }
            SelectedItems.Clear();
            lvi.Selected = true;
            lvi.Focused = true;
            lvi.EnsureVisible();
        }

        #endregion

        #region 削除

        /// <summary>
        /// 選択アイテムを削除し、次のアイテムを選択
        /// </summary>
        public void DeleteItem()
        {
            if (SelectedItems.Count == 0)
            {
                return;
            }
            int idx = SelectedIndices[0];
            BeginUpdate();
            try
            {
                while (0 < SelectedItems.Count)
                {
                    Items.Remove(SelectedItems[0]);
                }
            }
            finally
            {
                EndUpdate();
            }
            SelectItem(Math.Min(idx, Items.Count - 1));
        }

        /// <summary>
        /// 指定アイテムを削除（別スレッドからも可）
        /// </summary>
        public void DeleteItem(ListViewItem lvi)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<ListViewItem>(DeleteItem), lvi);
                return;
            }
            if (lvi == null || lvi.ListView != this)
            {
                return;
            }
            bool sel = lvi.Selected;
            int idx = lvi.Index;
            Items.Remove(lvi);
            if (sel)
            {
                SelectItem(Math.Min(idx, Items.Count - 1));
            }
        }

        #endregion

        #region 移動

        /// <summary>
        /// 選択アイテムを１つ上へ
        /// </summary>
        public void UpItem()
        {
            if (SelectedIndices.Count == 0)
            {
                return;
            }
            int idx = SelectedIndices[0];
            if (idx <= 0)
            {
                return;
            }
            SwapItem(idx, idx - 1);
        }

        /// <summary>
        /// 選択アイテムを１つ下へ
        /// </summary>
        public void DownItem()
        {
            if (SelectedIndices.Count == 0)
            {
                return;
            }
            int idx = SelectedIndices[0];
            if (Items.Count - 1 <= idx)
            {
                return;
            }
            SwapItem(idx, idx + 1);
        }

        /// <summary>
        /// Exchanges the rows at src and dst (the row objects themselves, so text, sub-items, tag,
        /// check and colours all move) and selects the row that came from src.
        /// </summary>
        public void SwapItem(int src, int dst)
        {
            if (src == dst || src < 0 || dst < 0 || Items.Count <= src || Items.Count <= dst)
            {
                return;
            }
            int lo = Math.Min(src, dst);
            int hi = Math.Max(src, dst);
            ListViewItem lviSrc = Items[src];
            ListViewItem lviLo = Items[lo];
            ListViewItem lviHi = Items[hi];

            BeginUpdate();
            _Moving = true;
            try
            {
                Items.RemoveAt(hi);
                Items.RemoveAt(lo);
                Items.Insert(lo, lviHi);
                Items.Insert(hi, lviLo);
            }
            finally
            {
                _Moving = false;
                EndUpdate();
            }
            SelectItem(lviSrc);
        }

        #endregion

        #region チェック

        /// <summary>
        /// 全アイテムをチェック
        /// </summary>
        public void AllChk()
        {
            SetAllChecked(true);
        }

        /// <summary>
        /// 全アイテムのチェックを外す
        /// </summary>
        public void AllUnchk()
        {
            SetAllChecked(false);
        }

        private void SetAllChecked(bool chk)
        {
            // A stale double-click flag would make the owner's ItemCheck handler revert the change.
            DoubleClickFlag = false;
            BeginUpdate();
            try
            {
                foreach (ListViewItem lvi in Items)
                {
                    lvi.Checked = chk;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        #endregion
    }
}
