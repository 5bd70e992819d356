/*
 * Edits a tree of clip items in a TreeView, where each node carries its ClipItem in Tag, with a
 * title box, a text box and a paste-mode combo on the right for the selected item. Selection is
 * the commit point: BeforeSelect copies the edit fields into the item losing selection,
 * AfterSelect loads the newly selected item into the fields, and the apply button does the same
 * commit on demand. Buttons add text, group, separator and break items, move a node one place
 * within its parent, delete it, or insert special tokens into the text, and drag and drop moves
 * nodes between levels. FillTvwClipfix builds the tree from a list and GetTvwClipfix reads it
 * back, recursing into groups. The _IsSetup flag silences the selection handlers while a move
 * re-selects a node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace CLaunch2.Lib
{
    /// <summary>
    /// クリップ修正コントロール
    /// </summary>
    public class ClipfixCtrl : System.Windows.Forms.UserControl
    {
        #region 変数

        /// <summary>
        /// 自動反映フラグ
        /// </summary>
        private bool _IsSetup;

        /// <summary>
        /// 根ノード
        /// </summary>
        private TreeNode RootNodeClip;

        /// <summary>
        /// CLaunchForm（データ用）
        /// </summary>
        private CLaunchForm _CForm;
        /// <summary>
        /// Container that Dispose releases when it is not null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Holds the eleven token buttons; the paste-mode combo enables or disables the box as a
        /// whole, and while it is disabled every button in it is greyed whatever its own Enabled
        /// value.
        /// </summary>
        private GroupBox GbxClipSpStrBtn;
        /// <summary>
        /// Buttons 1 to 11 all share BtnClipSpStr_Click, which inserts the button's caption as it
        /// stands, so changing a caption in the designer changes the inserted token.
        /// </summary>
        private Button BtnClipSpStr9;
        private Button BtnClipSpStr8;
        private Button BtnClipSpStr7;
        private Button BtnClipSpStr6;
        /// <summary>
        /// The &lt;enter&gt; button; beyond the mode switch, EnableEnterBtn turns it on only while
        /// the caret or selection reaches the end of the text.
        /// </summary>
        private Button BtnClipSpStr11;
        private Button BtnClipSpStr1;
        private Button BtnClipSpStr5;
        private Button BtnClipSpStr2;
        private Button BtnClipSpStr4;
        private Button BtnClipSpStr3;
        private Button BtnClipSpStr10;
        /// <summary>
        /// Paste-mode selector whose indices 0 to 3 are plain, date/time token conversion, %s
        /// wrapping and tab-move paste; GetClipItem maps 1 to 3 to SpecialText1 to SpecialText3 and
        /// any other index to Text.
        /// </summary>
        private ComboBox CmbClipPasteSp;
        private Button BtnClipPasteSp;
        private Button BtnClipBrk;
        /// <summary>
        /// Tree being edited; code here treats a node whose Tag is not a ClipItem as the root
        /// level, so DragDrop appends such drops to RootNodeClip and AfterSelect clears the editor
        /// for it.
        /// </summary>
        private TreeView TvwClipfix;
        /// <summary>
        /// Multiline text editor; both KeyUp and MouseUp rerun EnableEnterBtn so the &lt;enter&gt;
        /// button follows every caret move.
        /// </summary>
        private TextBox TbxClipText;
        private Button BtnClipAdd;
        private Button BtnClipGrp;
        private Label label14;
        private Button BtnClipSep;
        private Label label11;
        private Button BtnClipDown;
        private TextBox TbxClipTitle;
        private Button BtnClipApp;
        private Button BtnClipUp;
        private Button BtnClipDel;

        #endregion

        #region 生成・破棄

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClipfixCtrl()
        {
            // Only builds the controls; RootNodeClip and _CForm must be set before the add buttons
            // or TargetParentNode are used.
            this.InitializeComponent();
        }

        #endregion

        #region コントロール制御

        /// <summary>
        /// TreeViewから定型文アイテム一覧取得
        /// </summary>
        /// <param name="p_tn">取得対象ノード</param>
        /// <returns>定型文アイテム一覧</returns>
        private List<CLaunch2.Item.ClipItem> GetTvwClipfix(TreeNode p_tn)
        {
            // Returns p_tn's children's items in display order, recursing so each group's ClipList
            // is rebuilt from its subtree; a null node gives null, a node with no children gives
            // an empty list, and a child whose Tag is not a ClipItem adds null.
            if (p_tn == null) { return null; }

            List<CLaunch2.Item.ClipItem> lst = new List<CLaunch2.Item.ClipItem>();

            CLaunch2.Item.ClipItem itm;
            foreach (TreeNode tn in p_tn.Nodes)
            {
                itm = tn.Tag as CLaunch2.Item.ClipItem;
                // Items are added in node order, so moves and drops in the tree decide the order
                // of the returned list.
                lst.Add(itm);

                // A child list is assigned when the node has children or is a group, so a group
                // whose children were all removed gets an empty list.
                if ((tn.Nodes != null && tn.Nodes.Count > 0)
                    || (itm != null && itm.Type == (int)CLaunch2.Item.ClipItem.Types.Group))
                {
                    // The ClipList is replaced by the subtree's list, not merged, so after this
                    // call nesting and order come only from the tree.
                    itm.ClipList = GetTvwClipfix(tn);
                }
            }

            return lst;
        }

        /// <summary>
        /// 定型文アイテム設定
        /// </summary>
        /// <param name="itm">設定アイテム</param>
        private void SetClipItem(CLaunch2.Item.ClipItem itm)
        {
            // A null item (the root, or an untagged node) blanks and disables every field and the
            // delete, apply and move buttons, so no edit or move can target a missing item.
            if (itm == null)
            {
                // 項目初期化
                this.TbxClipTitle.Text = "";
                this.TbxClipText.Text = "";

                // 項目無効化
                this.TbxClipTitle.Enabled = false;
                this.TbxClipText.Enabled = false;
                // When the index actually changes, this raises SelectedIndexChanged, which
                // disables the token group box.
                this.CmbClipPasteSp.SelectedIndex = 0;
                this.CmbClipPasteSp.Enabled = false;
                this.BtnClipDel.Enabled = false;
                this.BtnClipApp.Enabled = false;
                this.BtnClipUp.Enabled = false;
                this.BtnClipDown.Enabled = false;
            }
            else
            {
                // アイテム設定
                this.TbxClipTitle.Text = itm.Name;
                this.TbxClipText.Text = itm.ClipTxt;

                // ボタン操作可能
                this.BtnClipDel.Enabled = true;
                this.BtnClipApp.Enabled = true;
                this.BtnClipUp.Enabled = true;
                this.BtnClipDown.Enabled = true;

                // The type decides which fields stay editable; a type matching no case leaves the
                // title, text and combo enabled states as the previous selection left them.
                switch (itm.Type)
                {
                    case (int)CLaunch2.Item.ClipItem.Types.Text:
                    case (int)CLaunch2.Item.ClipItem.Types.SpecialText1:
                    case (int)CLaunch2.Item.ClipItem.Types.SpecialText2:
                    case (int)CLaunch2.Item.ClipItem.Types.SpecialText3:
                        // The combo index is the type minus Text, so Text gives 0 and the three
                        // special types give 1 to 3 only while those four enum values are
                        // consecutive in that order; GetClipItem applies the same mapping in
                        // reverse.
                        this.CmbClipPasteSp.SelectedIndex = itm.Type - (int)CLaunch2.Item.ClipItem.Types.Text;
                        this.TbxClipTitle.Enabled = true;
                        this.TbxClipText.Enabled = true;
                        this.CmbClipPasteSp.Enabled = true;
                        break;
                        
                    // Groups keep an editable title but take no text or paste mode.
                    case (int)CLaunch2.Item.ClipItem.Types.Group:
                        this.CmbClipPasteSp.SelectedIndex = 0;
                        this.TbxClipTitle.Enabled = true;
                        this.TbxClipText.Enabled = false;
                        this.CmbClipPasteSp.Enabled = false;
                        break;

                    // Separators and breaks keep the fixed label given when they were added, with
                    // every field locked.
                    case (int)CLaunch2.Item.ClipItem.Types.Separate:
                    case (int)CLaunch2.Item.ClipItem.Types.Break:
                        this.CmbClipPasteSp.SelectedIndex = 0;
                        this.TbxClipTitle.Enabled = false;
                        this.TbxClipText.Enabled = false;
                        this.CmbClipPasteSp.Enabled = false;
                        break;
                }
            }
        }

        /// <summary>
        /// 定型文アイテム取得
        /// </summary>
        /// <param name="itm">取得アイテム</param>
        private void GetClipItem(CLaunch2.Item.ClipItem itm)
        {
            // Copies the fields into the item; it runs from BeforeSelect and apply, so the fields
            // must still hold that same item's values when it is called.
            if (itm == null) { return; }

            // アイテム取得
            itm.Name = this.TbxClipTitle.Text;
            // ClipTxt is copied for every type, including groups and separators, whose disabled
            // text box holds what SetClipItem put there.
            itm.ClipTxt = this.TbxClipText.Text;
            // Only text types take their type from the combo; a group, separator or break never
            // changes type here.
            if (itm.Type == (int)CLaunch2.Item.ClipItem.Types.Text
                || itm.Type == (int)CLaunch2.Item.ClipItem.Types.SpecialText1
                || itm.Type == (int)CLaunch2.Item.ClipItem.Types.SpecialText2
                || itm.Type == (int)CLaunch2.Item.ClipItem.Types.SpecialText3)
            {
                // Example: a Text item with index 2 selected becomes SpecialText2; index 0, or -1
                // with nothing selected, falls back to Text.
                switch (this.CmbClipPasteSp.SelectedIndex)
                {
                    case 1:
                        itm.Type = (int)CLaunch2.Item.ClipItem.Types.SpecialText1;
                        break;
                    case 2:
                        itm.Type = (int)CLaunch2.Item.ClipItem.Types.SpecialText2;
                        break;
                    case 3:
                        itm.Type = (int)CLaunch2.Item.ClipItem.Types.SpecialText3;
                        break;
                    default:
                        itm.Type = (int)CLaunch2.Item.ClipItem.Types.Text;
                        break;
                }
            }
        }

        /// <summary>
        /// TreeViewへ定型文ctrlアイテム一覧適用
        /// </summary>
        /// <param name="p_tn">適用対象ノード</param>
        /// <param name="cliplist">適用一覧</param>
        private void FillTvwClipfix(TreeNode p_tn, List<CLaunch2.Item.ClipItem> cliplist)
        {
            // 一覧クリア
            p_tn.Nodes.Clear();

            // The child nodes are cleared first, so calling this on the root replaces the whole
            // tree; cliplist must be non-null, and recursion goes only into items with a non-empty
            // ClipList.
            TreeNode tn;
            foreach (CLaunch2.Item.ClipItem itm in cliplist)
            {
                // ノード追加
                tn = this.AddTvwClipfix(p_tn, itm);

                // 下位ノード反映
                if (itm.ClipList != null && itm.ClipList.Count > 0)
                {
                    this.FillTvwClipfix(tn, itm.ClipList);
                }
            }
        }

        /// <summary>
        /// TreeViewへ定型文ctrlアイテム追加
        /// </summary>
        /// <param name="p_tn">追加対象親ノード</param>
        /// <param name="itm">追加アイテム</param>
        /// <returns>追加ノード</returns>
        private TreeNode AddTvwClipfix(TreeNode p_tn, CLaunch2.Item.ClipItem itm)
        {
            // The node is captioned and tagged before being attached; with a null parent it is
            // returned without being added to any tree.
            TreeNode tn = new TreeNode(itm.Name);
            this.SetTvwClipfix(tn, itm);
            if (p_tn != null)
            {
                p_tn.Nodes.Add(tn);
            }
            return tn;
        }

        /// <summary>
        /// TreeNodeへ定型文ctrlアイテム反映
        /// </summary>
        /// <param name="tn">反映対象ノード</param>
        /// <param name="itm">反映アイテム</param>
        private void SetTvwClipfix(TreeNode tn, CLaunch2.Item.ClipItem itm)
        {
            if (tn == null || itm == null) { return; }
            // A null or empty name falls back to GetDispName for the node caption.
            if (itm.Name != null && itm.Name.Length > 0)
            {
                tn.Text = itm.Name;
            }
            else
            {
                tn.Text = itm.GetDispName();
            }
            tn.Tag = itm;

            // Index 0 stays for any type not listed below.
            int imgindex = 0;
            switch (itm.Type)
            {
                case (int)CLaunch2.Item.ClipItem.Types.Text:
                case (int)CLaunch2.Item.ClipItem.Types.SpecialText1:
                case (int)CLaunch2.Item.ClipItem.Types.SpecialText2:
                case (int)CLaunch2.Item.ClipItem.Types.SpecialText3:
                    imgindex = 1;
                    break;

                case (int)CLaunch2.Item.ClipItem.Types.Group:
                    imgindex = 2;
                    break;

                case (int)CLaunch2.Item.ClipItem.Types.Separate:
                    imgindex = 3;
                    break;

                case (int)CLaunch2.Item.ClipItem.Types.Break:
                    imgindex = 4;
                    break;

            }
            // Normal and selected images use the same index, so the icon does not change when the
            // node is selected.
            tn.ImageIndex = imgindex;
            tn.SelectedImageIndex = imgindex;
        }

        /// <summary>
        /// TreeNodeを選択する
        /// </summary>
        /// <param name="tn">選択対象ノード</param>
        private void SelTvwClipfix(TreeNode tn)
        {
            // When the selection changes, setting SelectedNode raises BeforeSelect and AfterSelect
            // unless _IsSetup is set, committing the old item and loading the new one; Select then
            // gives the tree focus.
            this.TvwClipfix.SelectedNode = tn;
            this.TvwClipfix.Select();
        }

        /// <summary>
        /// TreeNodeを入替える
        /// </summary>
        /// <param name="pn">入替え対象親ノード</param>
        /// <param name="idx1">入替え対象ノード１</param>
        /// <param name="idx2">入替え対象ノード２</param>
        private void SwapTvwClipfix(TreeNode pn, int idx1, int idx2)
        {
            // Removes the node at idx1 and reinserts it at idx2, which for neighbouring indices
            // acts as a swap: [A,B,C] with idx1 1 and idx2 0 gives [B,A,C], and with idx2 2 gives
            // [A,C,B].
            if (pn == null) { return; }

            // Out-of-range indices turn moving past either end into a silent no-op, for example
            // moving the first child up asks for index -1.
            if (idx1 < 0 || idx1 >= pn.Nodes.Count) { return; }
            if (idx2 < 0 || idx2 >= pn.Nodes.Count) { return; }

            // _IsSetup mutes the selection handlers while the selected node is removed and
            // reinserted, so the fields are neither committed into nor reloaded from the moving
            // item; its pending edits stay in the fields until the next real selection change.
            this._IsSetup = true;
            TreeNode tn1 = pn.Nodes[idx1];
            TreeNode tn2 = pn.Nodes[idx2];
            pn.Nodes.Remove(tn1);
            pn.Nodes.Insert(idx2, tn1);
            this.SelTvwClipfix(tn1);
            this._IsSetup = false;
        }

        /// <summary>
        /// アイテム追加 -- 対象親ノード
        /// </summary>
        public TreeNode TargetParentNode
        {
            // Chooses where the add buttons put new items: no selection or the root gives
            // RootNodeClip, a selected group gives that group, and any other node gives its
            // parent, so the new item is appended at the end of that level rather than next to it;
            // the group button ignores this and always adds at the root.
            get
            {
                TreeNode tn = null;
                if (this.TvwClipfix.SelectedNode == null || this.TvwClipfix.SelectedNode == this.RootNodeClip)
                {
                    tn = this.RootNodeClip;
                }
                else
                {
                    CLaunch2.Item.ClipItem ctrl = this.TvwClipfix.SelectedNode.Tag as CLaunch2.Item.ClipItem;
                    if (ctrl != null 
                        && ctrl.Type == (int)CLaunch2.Item.ClipItem.Types.Group)
                    {
                        tn = this.TvwClipfix.SelectedNode;
                    }
                    else
                    {
                        tn = this.TvwClipfix.SelectedNode.Parent;
                    }
                }
                return tn;
            }
        }
        #endregion

        #region 左ボタン

        #region ドラッグ＆ドロップ

        /// <summary>
        /// ItemDragイベント
        /// </summary>
        private void TvwClipfix_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Selecting the dragged node first commits the previously selected item through
            // BeforeSelect and loads this one into the fields.
            TreeView tv = sender as TreeView;
            TreeNode tn = e.Item as TreeNode;
            tv.SelectedNode = tn;

            // DoDragDrop blocks until the drop ends; the drop handler inserts a clone, so on a
            // Move result the original node is removed here and only the clone remains.
            tv.Focus();

            //ドラッグ＆ドロップ開始
            if ((tv.DoDragDrop(e.Item, DragDropEffects.All) & DragDropEffects.Move) == DragDropEffects.Move)
            {
                //正常に終了したとき
                tn.Parent.Nodes.Remove((TreeNode)e.Item);
            }
        }

        /// <summary>
        /// DragOverイベント
        /// </summary>
        private void TvwClipfix_DragOver(object sender, DragEventArgs e)
        {
            //ドラッグされているデータがTreeNodeか調べる
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                //ドラッグ中のデータが移動可能か調べる
                if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                {
                    //ドラッグするデータ(移動)を受け入れる
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    //万一できない場合は受け入れない
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                //TreeNodeでない場合は受け入れない
                e.Effect = DragDropEffects.None;
            }

            //ドラッグされているデータのあるところにマウスが来た時、フォルダを選択させる
            if (e.Effect != DragDropEffects.None)
            {
                // Reached only for a movable TreeNode; the target must exist, differ from the
                // source and lie outside the source's subtree, and the hovered node is selected as
                // a drop cue, which also runs the selection handlers and commits and reloads the
                // fields as the mouse passes.
                TreeView tv = (TreeView)sender;

                //マウスのあるノードを取得
                TreeNode target_node = tv.GetNodeAt(tv.PointToClient(new Point(e.X, e.Y)));
                //ドロップされたデータ(TreeNode)を取得
                TreeNode source_node = (TreeNode)e.Data.GetData(typeof(TreeNode));

                //マウスのあるノードがフォルダであるか調べる
                //マウスのあるノードがドロップされたデータと同じでないか調べる
                //親ノードにドロップされようとしていないか調べる
                if (target_node != null
                    && (target_node != source_node)
                    && !TvwClipfix_IsChildNode(source_node, target_node))
                {
                    // Skipping a node that is already selected avoids raising the selection events
                    // on every DragOver.
                    if (!target_node.IsSelected)
                        //ノードを選択する
                        tv.SelectedNode = target_node;
                }
                else
                {
                    //フォルダでない時は受け取らない
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// DragDropイベント
        /// </summary>
        private void TvwClipfix_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeView tv = (TreeView)sender;

                //ドロップされたデータ(移動するTreeNode)
                TreeNode source_node = (TreeNode)e.Data.GetData(typeof(TreeNode));
                //ドロップ先のTreeNode
                TreeNode target_node = tv.GetNodeAt(tv.PointToClient(new Point(e.X, e.Y)));

                //マウスのあるノードがフォルダであるか調べる
                //マウスのあるノードがドロップされたデータと同じでないか調べる
                //親ノードにドロップされようとしていないか調べる
                if (target_node != null
                    && (target_node != source_node)
                    && !TvwClipfix_IsChildNode(source_node, target_node))
                {
                    //ノードを追加
                    CLaunch2.Item.ClipItem itm = source_node.Tag as CLaunch2.Item.ClipItem;
                    // The clone is placed now and the original stays until ItemDrag removes it
                    // after DoDragDrop returns Move; SetTvwClipfix re-tags the clone with the
                    // source item, so both nodes refer to the same item until then.
                    TreeNode n = (TreeNode)source_node.Clone();
                    this.SetTvwClipfix(n, itm);

                    CLaunch2.Item.ClipItem t_itm = target_node.Tag as CLaunch2.Item.ClipItem;
                    // A target without a ClipItem tag stands for the root, and the node is
                    // appended at the end of RootNodeClip.
                    if (t_itm == null)
                    {
                        // ルート直下への処理
                        this.RootNodeClip.Nodes.Add(n);
                    }
                    else if (t_itm.Type == (int)CLaunch2.Item.ClipItem.Types.Group)
                    {
                        // グループ直下への処理  
                        target_node.Nodes.Add(n);
                        // Expanding shows the dropped node inside the group.
                        target_node.Expand();
                    }
                    else
                    {
                        // 同列への処理
                        int idx = target_node.Parent.Nodes.IndexOf(target_node);
                        // Dropping on a non-group inserts before it: with siblings [A,B,C] and a
                        // drop on B, idx is 1 and the result is [A,X,B,C].
                        target_node.Parent.Nodes.Insert(idx, n);
                    }
                    // Selecting the clone runs the selection handlers, loading the moved item into
                    // the editor.
                    tv.SelectedNode = n;
                }
                else
                {
                    //フォルダでないところにドロップされたら何もしない
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                //TreeNodeがドロップされたのでない時は、何もしない
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// True when ptn is an ancestor of ctn at any depth, found by walking ctn's parents to the
        /// top; the drag handlers call it as (source, target) to forbid dropping a node into its
        /// own subtree.
        /// </summary>
        private static bool TvwClipfix_IsChildNode(TreeNode ptn, TreeNode ctn)
        {
            if (ctn.Parent == ptn) { return true; }
            if (ctn.Parent == null) { return false; }
            return TvwClipfix_IsChildNode(ptn, ctn.Parent);
        }
        #endregion

        #region TvwClipfix

        /// <summary>
        /// 選択前処理
        /// </summary>
        private void TvwClipfix_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Runs before the selection leaves the current node, saving the fields into the old
            // item and refreshing its caption and icon so edits survive without pressing apply;
            // skipped during a move so nothing is written mid-reorder.
            if (this._IsSetup) { return; }

            // ノード存在チェック
            if (this.TvwClipfix.SelectedNode == null) { return; }

            // 定型文存在チェック
            CLaunch2.Item.ClipItem itm;
            itm = this.TvwClipfix.SelectedNode.Tag as CLaunch2.Item.ClipItem;
            // Leaving the root saves nothing because it has no ClipItem.
            if (itm == null) { return; }

            // 定型文設定
            this.GetClipItem(itm);

            // ノード反映
            this.SetTvwClipfix(this.TvwClipfix.SelectedNode, itm);
        }

        /// <summary>
        /// 選択後処理
        /// </summary>
        private void TvwClipfix_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Loads the new node's item; the root or an untagged node passes null, which clears
            // and locks the fields.
            if (this._IsSetup) { return; }

            // ノード存在チェック
            if (this.TvwClipfix.SelectedNode == null) { return; }

            // 定型文表示
            this.SetClipItem(this.TvwClipfix.SelectedNode.Tag as CLaunch2.Item.ClipItem);
        }
        #endregion

        #endregion

        #region 中ボタン
        
        #region vvvvv 定型文追加

        /// <summary>
        /// 定型文追加クリックイベント
        /// </summary>
        private void BtnClipAdd_Click(object sender, EventArgs e)
        {
            // 定型アイテム生成
            CLaunch2.Item.ClipItem itm = new CLaunch2.Item.ClipItem(this._CForm,
                (int)CLaunch2.Item.ClipItem.Types.Text,
                "", "");

            // ノード追加
            TreeNode tn = this.AddTvwClipfix(this.TargetParentNode, itm);

            // ノード選択
            this.SelTvwClipfix(tn);
        }

         #endregion

        #region vvvvv グループ追加

        /// <summary>
        /// グループ追加クリックイベント
        /// </summary>
        private void BtnClipGrp_Click(object sender, EventArgs e)
        {
            // 定型アイテム生成
            CLaunch2.Item.ClipItem itm = new CLaunch2.Item.ClipItem(this._CForm,
                (int)CLaunch2.Item.ClipItem.Types.Group, "");

            // ノード追加
            TreeNode tn = this.AddTvwClipfix(this.RootNodeClip, itm);

            // ノード選択
            this.SelTvwClipfix(tn);
        }
         #endregion

        #region vvvvv 区切り追加

        /// <summary>
        /// 区切り追加クリックイベント
        /// </summary>
        private void BtnClipSep_Click(object sender, EventArgs e)
        {
            // 定型アイテム生成
            CLaunch2.Item.ClipItem itm = new CLaunch2.Item.ClipItem(this._CForm,
                (int)CLaunch2.Item.ClipItem.Types.Separate,
                "───（区切り）───");

            // ノード追加
            TreeNode tn = this.AddTvwClipfix(this.TargetParentNode, itm);

            // ノード選択
            this.SelTvwClipfix(tn);
        }

         #endregion

        #region vvvvv 折り返し追加

        /// <summary>
        /// 列の折り返し追加クリックイベント
        /// </summary>
        private void BtnClipBrk_Click(object sender, EventArgs e)
        {
            // 定型アイテム生成
            CLaunch2.Item.ClipItem itm = new CLaunch2.Item.ClipItem(this._CForm,
                (int)CLaunch2.Item.ClipItem.Types.Break,
                "┼┼┼（折り返し）┼┼┼");

            // ノード追加
            TreeNode tn = this.AddTvwClipfix(this.TargetParentNode, itm);

            // ノード選択
            this.SelTvwClipfix(tn);
        }
        #endregion

        #region 上へ移動
        /// <summary>
        /// 上へ移動クリックイベント
        /// </summary>
        private void BtnClipUp_Click(object sender, EventArgs e)
        {
            // ノード存在チェック
            TreeNode tn = this.TvwClipfix.SelectedNode;
            // The root itself cannot move; a first child asks SwapTvwClipfix for index -1, which
            // it ignores.
            if (tn == null || tn.Parent == null) { return; }

            int idx = tn.Parent.Nodes.IndexOf(tn);

            // 入替え処理
            this.SwapTvwClipfix(tn.Parent, idx, idx - 1);
        }
        #endregion

        #region 下へ移動
        /// <summary>
        /// 下へ移動クリックイベント
        /// </summary>
        private void BtnClipDown_Click(object sender, EventArgs e)
        {
            // ノード存在チェック
            TreeNode tn = this.TvwClipfix.SelectedNode;
            // The root cannot move; the last child asks for one past the end, which SwapTvwClipfix
            // ignores.
            if (tn == null || tn.Parent == null) { return; }

            int idx = tn.Parent.Nodes.IndexOf(tn);

            // 入替え処理
            this.SwapTvwClipfix(tn.Parent, idx, idx + 1);
        }
        #endregion

        #region 削除

        /// <summary>
        /// 削除クリックイベント
        /// </summary>
        private void BtnClipDel_Click(object sender, EventArgs e)
        {
            // ノード存在チェック
            TreeNode tn = this.TvwClipfix.SelectedNode;
            // The root cannot be deleted.
            if (tn == null || tn.Parent == null) { return; }

            // グループアイテムであれば削除確認
            CLaunch2.Item.ClipItem itm = tn.Tag as CLaunch2.Item.ClipItem;
            // Only groups ask for confirmation because removing a node removes its whole subtree;
            // any other item is deleted at once.
            if (itm != null 
                && itm.Type == (int)CLaunch2.Item.ClipItem.Types.Group
                && MsgBox.ShowDialog(this.ParentForm,
                "これはグループアイテムです。\r\n" +
                "下位のアイテムも一緒に削除されますがよろしいですか？",
                "グループアイテム削除確認",
                MsgBox.IconStat.Question) != DialogResult.Yes)
            {
                // Any answer but Yes keeps the group and its children.
                return;
            }

            // ノード削除
            tn.Parent.Nodes.Remove(tn);
        }

        #endregion

        #region 特殊文字挿入

        /// <summary>
        /// 特殊文字挿入クリックイベント
        /// </summary>
        private void BtnClipSpStr_Click(object sender, EventArgs e)
        {
            // Every token button shares this handler, and its caption is the text inserted.
            Button btn = sender as Button;
            if (btn == null) { return; }

            // The insertion point is the end of the selection, so selected text is kept and the
            // token goes after it.
            int idx = this.TbxClipText.SelectionStart + this.TbxClipText.SelectionLength;
            this.TbxClipText.Text = this.TbxClipText.Text.Insert(idx, btn.Text);
            // Assigning Text resets the caret, so idx is taken before and the caret restored
            // after: "ab" with "b" selected (start 1, length 1) gives idx 2, text "ab@dd" and a
            // caret at 5.
            this.TbxClipText.Select(idx + btn.Text.Length, 0);
            this.TbxClipText.Focus();
        }

        /// <summary>
        /// CmbClipPasteSp SelectedIndexChangedイベント
        /// </summary>
        private void CmbClipPasteSp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each paste mode enables only its own tokens: 1 the date and time tokens (buttons 1
            // to 6), 2 the %s wrappers (7 to 9), 3 <tab> and <enter> (10 and 11).
            switch (this.CmbClipPasteSp.SelectedIndex)
            {
                case 1:
                    this.GbxClipSpStrBtn.Enabled = true;
                    this.BtnClipSpStr1.Enabled = true;
                    this.BtnClipSpStr2.Enabled = true;
                    this.BtnClipSpStr3.Enabled = true;
                    this.BtnClipSpStr4.Enabled = true;
                    this.BtnClipSpStr5.Enabled = true;
                    this.BtnClipSpStr6.Enabled = true;
                    this.BtnClipSpStr7.Enabled = false;
                    this.BtnClipSpStr8.Enabled = false;
                    this.BtnClipSpStr9.Enabled = false;
                    this.BtnClipSpStr10.Enabled = false;
                    this.BtnClipSpStr11.Enabled = false;
                    break;
                case 2:
                    this.GbxClipSpStrBtn.Enabled = true;
                    this.BtnClipSpStr1.Enabled = false;
                    this.BtnClipSpStr2.Enabled = false;
                    this.BtnClipSpStr3.Enabled = false;
                    this.BtnClipSpStr4.Enabled = false;
                    this.BtnClipSpStr5.Enabled = false;
                    this.BtnClipSpStr6.Enabled = false;
                    this.BtnClipSpStr7.Enabled = true;
                    this.BtnClipSpStr8.Enabled = true;
                    this.BtnClipSpStr9.Enabled = true;
                    this.BtnClipSpStr10.Enabled = false;
                    this.BtnClipSpStr11.Enabled = false;
                    break;
                case 3:
                    this.GbxClipSpStrBtn.Enabled = true;
                    this.BtnClipSpStr1.Enabled = false;
                    this.BtnClipSpStr2.Enabled = false;
                    this.BtnClipSpStr3.Enabled = false;
                    this.BtnClipSpStr4.Enabled = false;
                    this.BtnClipSpStr5.Enabled = false;
                    this.BtnClipSpStr6.Enabled = false;
                    this.BtnClipSpStr7.Enabled = false;
                    this.BtnClipSpStr8.Enabled = false;
                    this.BtnClipSpStr9.Enabled = false;
                    this.BtnClipSpStr10.Enabled = true;
                    this.BtnClipSpStr11.Enabled = true;
                    break;
                // Index 0 or -1 disables the group box, which greys every button in it without
                // changing the buttons' own Enabled values.
                default:
                    this.GbxClipSpStrBtn.Enabled = false;
                    break;
            }

            // Runs after the switch so <enter>, just enabled for mode 3, is narrowed to the
            // caret-at-end case.
            this.EnableEnterBtn();
        }

        /// <summary>
        /// &lt;enter&gt;ボタン可否判定
        /// </summary>
        private void EnableEnterBtn()
        {
            // Only mode 3 is checked; in the other modes the switch has already set button 11.
            if (this.CmbClipPasteSp.SelectedIndex == 3)
            {
                // Selection end equal to the length means the caret or selection reaches the end:
                // for "ID<tab>PASS" (length 11) a caret at 11 enables the button and a caret at 2
                // disables it.
                if (this.TbxClipText.Text.Length == this.TbxClipText.SelectionStart + this.TbxClipText.SelectionLength)
                {
                    // 入力末尾にカーソルがある場合のみ<enter>有効
                    this.BtnClipSpStr11.Enabled = true;
                }
                else
                {
                    this.BtnClipSpStr11.Enabled = false;
                }
            }
        }

        /// <summary>
        /// TbxClipText MouseUpイベント
        /// </summary>
        private void TbxClipText_MouseUp(object sender, MouseEventArgs e)
        {
            // Keys and mouse can both move the caret, so both handlers re-check the <enter>
            // button.
            this.EnableEnterBtn();
        }
        private void TbxClipText_KeyUp(object sender, KeyEventArgs e)
        {
            this.EnableEnterBtn();
        }
        #endregion

        #region 適用

        /// <summary>
        /// 適用クリックイベント
        /// </summary>
        private void BtnClipApp_Click(object sender, EventArgs e)
        {
            // ノード存在チェック
            if (this.TvwClipfix.SelectedNode != null)
            {
                // Commits the fields into the selected item and refreshes its caption and icon
                // without waiting for a selection change; with the root selected the item is null
                // and both calls return without effect.
                CLaunch2.Item.ClipItem itm = this.TvwClipfix.SelectedNode.Tag as CLaunch2.Item.ClipItem;
                this.GetClipItem(itm);
                this.SetTvwClipfix(this.TvwClipfix.SelectedNode, itm);
                // Re-selecting the same node raises no selection events and only returns focus to
                // the tree.
                this.SelTvwClipfix(this.TvwClipfix.SelectedNode);
            }
        }
        #endregion

        #region ？

        /// <summary>
        /// ？クリックイベント
        /// </summary>
        private void BtnClipPasteSp_Click(object sender, EventArgs e)
        {
            // Help text for the three special paste modes, listing the tokens that the token
            // buttons insert.
            StringBuilder sb = new StringBuilder();
            sb.Append("【特定文字変換貼付】\r\n");
            sb.Append("下記@で始まる特定文字を変換して貼り付けます。\r\n");
            sb.Append("\r\n");
            sb.Append("@yyyy ・・・ 年（西暦4桁）　@yy ・・・ 年（西暦下2桁）\r\n");
            sb.Append("@mm ・・・ 月（01～12）　　@m ・・・ 月（1～12）\r\n");
            sb.Append("@dd ・・・ 日（01～31）　　@d ・・・ 日（1～31）\r\n");
            sb.Append("@hh ・・・ 時（00～23）　　@mi ・・・ 分（00～59）\r\n");
            sb.Append("@ss ・・・ 秒（00～59）　　@we ・・・ 曜日（月～日）\r\n");
            sb.Append("\r\n");
            sb.Append("\r\n");
            sb.Append("【挟み貼付】\r\n");
            sb.Append("%s を選択中のテキストに置き換えて貼り付けます。\r\n");
            sb.Append("選択中の文字列を括弧で囲むなどの使い方が出来ます。\r\n");
            sb.Append("\r\n");
            sb.Append("（設定例）「%s」　【%s】　（%s）　\"%s\"　<%s>\r\n");
            sb.Append("\r\n");
            sb.Append("\r\n");
            sb.Append("【タブ移動貼付】\r\n");
            sb.Append("<tab> を区切りとして文字列を分割し、分割文字列数分貼り付けを繰り返します。\r\n");
            sb.Append("その際、貼り付け毎にタブキーでフォーカス移動します。\r\n");
            sb.Append("また <enter> が最後にあった場合は、Enterキーを押します。\r\n");
            sb.Append("\r\n");
            sb.Append("（設定例）ID<tab>PASS<enter>\r\n");
            // Width and height pass through Util.ToDpiInt before being handed to MsgBox.Show.
            MsgBox.Show(this.ParentForm, sb.ToString(), "定型文設定ヘルプ", Util.ToDpiInt(550), Util.ToDpiInt(500));

        }
        #endregion

        #endregion

        /// <summary>
        /// Disposes the designer container when disposing, then lets the base class release the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード
        #region vvvvv InitializeComponent()

        /// <summary>
        /// コンポーネント設定
        /// </summary>
        private void InitializeComponent()
        {
            this.GbxClipSpStrBtn = new System.Windows.Forms.GroupBox();
            this.BtnClipSpStr9 = new System.Windows.Forms.Button();
            this.BtnClipSpStr8 = new System.Windows.Forms.Button();
            this.BtnClipSpStr7 = new System.Windows.Forms.Button();
            this.BtnClipSpStr6 = new System.Windows.Forms.Button();
            this.BtnClipSpStr11 = new System.Windows.Forms.Button();
            this.BtnClipSpStr1 = new System.Windows.Forms.Button();
            this.BtnClipSpStr5 = new System.Windows.Forms.Button();
            this.BtnClipSpStr2 = new System.Windows.Forms.Button();
            this.BtnClipSpStr4 = new System.Windows.Forms.Button();
            this.BtnClipSpStr3 = new System.Windows.Forms.Button();
            this.BtnClipSpStr10 = new System.Windows.Forms.Button();
            this.CmbClipPasteSp = new System.Windows.Forms.ComboBox();
            this.BtnClipPasteSp = new System.Windows.Forms.Button();
            this.BtnClipBrk = new System.Windows.Forms.Button();
            this.TvwClipfix = new System.Windows.Forms.TreeView();
            this.TbxClipText = new System.Windows.Forms.TextBox();
            this.BtnClipAdd = new System.Windows.Forms.Button();
            this.BtnClipGrp = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.BtnClipSep = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.BtnClipDown = new System.Windows.Forms.Button();
            this.TbxClipTitle = new System.Windows.Forms.TextBox();
            this.BtnClipApp = new System.Windows.Forms.Button();
            this.BtnClipUp = new System.Windows.Forms.Button();
            this.BtnClipDel = new System.Windows.Forms.Button();
            this.GbxClipSpStrBtn.SuspendLayout();
            this.SuspendLayout();
            // 
            // GbxClipSpStrBtn
            // 
            this.GbxClipSpStrBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr9);
            this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr8);
            this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr7);
            this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr6);
            this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr11);
            this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr1);
            this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr5);
            this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr2);
            this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr4);
            this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr3);
            this.GbxClipSpStrBtn.Controls.Add(this.BtnClipSpStr10);
            this.GbxClipSpStrBtn.Location = new System.Drawing.Point(320, 215);
            this.GbxClipSpStrBtn.Name = "GbxClipSpStrBtn";
            this.GbxClipSpStrBtn.Size = new System.Drawing.Size(270, 65);
            this.GbxClipSpStrBtn.TabIndex = 14;
            this.GbxClipSpStrBtn.TabStop = false;
            this.GbxClipSpStrBtn.Text = "特殊文字挿入";
            // 
            // BtnClipSpStr9
            // 
            this.BtnClipSpStr9.Location = new System.Drawing.Point(100, 35);
            this.BtnClipSpStr9.Name = "BtnClipSpStr9";
            this.BtnClipSpStr9.Size = new System.Drawing.Size(50, 20);
            this.BtnClipSpStr9.TabIndex = 8;
            this.BtnClipSpStr9.Text = "（%s）";
            this.BtnClipSpStr9.UseVisualStyleBackColor = true;
            this.BtnClipSpStr9.Click += new System.EventHandler(this.BtnClipSpStr_Click);
            // 
            // BtnClipSpStr8
            // 
            this.BtnClipSpStr8.Location = new System.Drawing.Point(55, 35);
            this.BtnClipSpStr8.Name = "BtnClipSpStr8";
            this.BtnClipSpStr8.Size = new System.Drawing.Size(45, 20);
            this.BtnClipSpStr8.TabIndex = 7;
            this.BtnClipSpStr8.Text = "【%s】";
            this.BtnClipSpStr8.UseVisualStyleBackColor = true;
            this.BtnClipSpStr8.Click += new System.EventHandler(this.BtnClipSpStr_Click);
            // 
            // BtnClipSpStr7
            // 
            this.BtnClipSpStr7.Location = new System.Drawing.Point(10, 35);
            this.BtnClipSpStr7.Name = "BtnClipSpStr7";
            this.BtnClipSpStr7.Size = new System.Drawing.Size(45, 20);
            this.BtnClipSpStr7.TabIndex = 6;
            this.BtnClipSpStr7.Text = "「%s」";
            this.BtnClipSpStr7.UseVisualStyleBackColor = true;
            this.BtnClipSpStr7.Click += new System.EventHandler(this.BtnClipSpStr_Click);
            // 
            // BtnClipSpStr6
            // 
            this.BtnClipSpStr6.Location = new System.Drawing.Point(215, 15);
            this.BtnClipSpStr6.Name = "BtnClipSpStr6";
            this.BtnClipSpStr6.Size = new System.Drawing.Size(40, 20);
            this.BtnClipSpStr6.TabIndex = 5;
            this.BtnClipSpStr6.Text = "@we";
            this.BtnClipSpStr6.UseVisualStyleBackColor = true;
            this.BtnClipSpStr6.Click += new System.EventHandler(this.BtnClipSpStr_Click);
            // 
            // BtnClipSpStr11
            // 
            this.BtnClipSpStr11.Location = new System.Drawing.Point(200, 35);
            this.BtnClipSpStr11.Name = "BtnClipSpStr11";
            this.BtnClipSpStr11.Size = new System.Drawing.Size(55, 20);
            this.BtnClipSpStr11.TabIndex = 10;
            this.BtnClipSpStr11.Text = "<enter>";
            this.BtnClipSpStr11.UseVisualStyleBackColor = true;
            this.BtnClipSpStr11.Click += new System.EventHandler(this.BtnClipSpStr_Click);
            // 
            // BtnClipSpStr1
            // 
            this.BtnClipSpStr1.Location = new System.Drawing.Point(10, 15);
            this.BtnClipSpStr1.Name = "BtnClipSpStr1";
            this.BtnClipSpStr1.Size = new System.Drawing.Size(45, 20);
            this.BtnClipSpStr1.TabIndex = 0;
            this.BtnClipSpStr1.Text = "@yyyy";
            this.BtnClipSpStr1.UseVisualStyleBackColor = true;
            this.BtnClipSpStr1.Click += new System.EventHandler(this.BtnClipSpStr_Click);
            // 
            // BtnClipSpStr5
            // 
            this.BtnClipSpStr5.Location = new System.Drawing.Point(175, 15);
            this.BtnClipSpStr5.Name = "BtnClipSpStr5";
            this.BtnClipSpStr5.Size = new System.Drawing.Size(40, 20);
            this.BtnClipSpStr5.TabIndex = 4;
            this.BtnClipSpStr5.Text = "@mi";
            this.BtnClipSpStr5.UseVisualStyleBackColor = true;
            this.BtnClipSpStr5.Click += new System.EventHandler(this.BtnClipSpStr_Click);
            // 
            // BtnClipSpStr2
            // 
            this.BtnClipSpStr2.Location = new System.Drawing.Point(55, 15);
            this.BtnClipSpStr2.Name = "BtnClipSpStr2";
            this.BtnClipSpStr2.Size = new System.Drawing.Size(40, 20);
            this.BtnClipSpStr2.TabIndex = 1;
            this.BtnClipSpStr2.Text = "@mm";
            this.BtnClipSpStr2.UseVisualStyleBackColor = true;
            this.BtnClipSpStr2.Click += new System.EventHandler(this.BtnClipSpStr_Click);
            // 
            // BtnClipSpStr4
            // 
            this.BtnClipSpStr4.Location = new System.Drawing.Point(135, 15);
            this.BtnClipSpStr4.Name = "BtnClipSpStr4";
            this.BtnClipSpStr4.Size = new System.Drawing.Size(40, 20);
            this.BtnClipSpStr4.TabIndex = 3;
            this.BtnClipSpStr4.Text = "@hh";
            this.BtnClipSpStr4.UseVisualStyleBackColor = true;
            this.BtnClipSpStr4.Click += new System.EventHandler(this.BtnClipSpStr_Click);
            // 
            // BtnClipSpStr3
            // 
            this.BtnClipSpStr3.Location = new System.Drawing.Point(95, 15);
            this.BtnClipSpStr3.Name = "BtnClipSpStr3";
            this.BtnClipSpStr3.Size = new System.Drawing.Size(40, 20);
            this.BtnClipSpStr3.TabIndex = 2;
            this.BtnClipSpStr3.Text = "@dd";
            this.BtnClipSpStr3.UseVisualStyleBackColor = true;
            this.BtnClipSpStr3.Click += new System.EventHandler(this.BtnClipSpStr_Click);
            // 
            // BtnClipSpStr10
            // 
            this.BtnClipSpStr10.Location = new System.Drawing.Point(150, 35);
            this.BtnClipSpStr10.Name = "BtnClipSpStr10";
            this.BtnClipSpStr10.Size = new System.Drawing.Size(50, 20);
            this.BtnClipSpStr10.TabIndex = 9;
            this.BtnClipSpStr10.Text = "<tab>";
            this.BtnClipSpStr10.UseVisualStyleBackColor = true;
            this.BtnClipSpStr10.Click += new System.EventHandler(this.BtnClipSpStr_Click);
            // 
            // CmbClipPasteSp
            // 
            this.CmbClipPasteSp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.CmbClipPasteSp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbClipPasteSp.FormattingEnabled = true;
            this.CmbClipPasteSp.Items.AddRange(new object[] {
            "（特殊処理）",
            "特定文字変換貼付",
            "挟み貼付",
            "タブ移動貼付"});
            this.CmbClipPasteSp.Location = new System.Drawing.Point(430, 80);
            this.CmbClipPasteSp.Name = "CmbClipPasteSp";
            this.CmbClipPasteSp.Size = new System.Drawing.Size(135, 20);
            this.CmbClipPasteSp.TabIndex = 11;
            this.CmbClipPasteSp.SelectedIndexChanged += new System.EventHandler(this.CmbClipPasteSp_SelectedIndexChanged);
            // 
            // BtnClipPasteSp
            // 
            this.BtnClipPasteSp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.BtnClipPasteSp.Location = new System.Drawing.Point(565, 80);
            this.BtnClipPasteSp.Name = "BtnClipPasteSp";
            this.BtnClipPasteSp.Size = new System.Drawing.Size(25, 20);
            this.BtnClipPasteSp.TabIndex = 12;
            this.BtnClipPasteSp.Text = "？";
            this.BtnClipPasteSp.UseVisualStyleBackColor = true;
            this.BtnClipPasteSp.Click += new System.EventHandler(this.BtnClipPasteSp_Click);
            // 
            // BtnClipBrk
            // 
            this.BtnClipBrk.Location = new System.Drawing.Point(175, 5);
            this.BtnClipBrk.Name = "BtnClipBrk";
            this.BtnClipBrk.Size = new System.Drawing.Size(80, 25);
            this.BtnClipBrk.TabIndex = 2;
            this.BtnClipBrk.Text = "折り返し追加";
            this.BtnClipBrk.UseVisualStyleBackColor = true;
            this.BtnClipBrk.Click += new System.EventHandler(this.BtnClipBrk_Click);
            // 
            // TvwClipfix
            // 
            this.TvwClipfix.AllowDrop = true;
            this.TvwClipfix.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.TvwClipfix.HideSelection = false;
            this.TvwClipfix.Location = new System.Drawing.Point(5, 35);
            this.TvwClipfix.Name = "TvwClipfix";
            this.TvwClipfix.Size = new System.Drawing.Size(305, 245);
            this.TvwClipfix.TabIndex = 4;
            this.TvwClipfix.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TvwClipfix_ItemDrag);
            this.TvwClipfix.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.TvwClipfix_BeforeSelect);
            this.TvwClipfix.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TvwClipfix_AfterSelect);
            this.TvwClipfix.DragDrop += new System.Windows.Forms.DragEventHandler(this.TvwClipfix_DragDrop);
            this.TvwClipfix.DragOver += new System.Windows.Forms.DragEventHandler(this.TvwClipfix_DragOver);
            // 
            // TbxClipText
            // 
            this.TbxClipText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TbxClipText.Location = new System.Drawing.Point(320, 105);
            this.TbxClipText.Multiline = true;
            this.TbxClipText.Name = "TbxClipText";
            this.TbxClipText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TbxClipText.Size = new System.Drawing.Size(270, 105);
            this.TbxClipText.TabIndex = 13;
            this.TbxClipText.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TbxClipText_KeyUp);
            this.TbxClipText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TbxClipText_MouseUp);
            // 
            // BtnClipAdd
            // 
            this.BtnClipAdd.Location = new System.Drawing.Point(320, 5);
            this.BtnClipAdd.Name = "BtnClipAdd";
            this.BtnClipAdd.Size = new System.Drawing.Size(80, 25);
            this.BtnClipAdd.TabIndex = 3;
            this.BtnClipAdd.Text = "定型文追加";
            this.BtnClipAdd.UseVisualStyleBackColor = true;
            this.BtnClipAdd.Click += new System.EventHandler(this.BtnClipAdd_Click);
            // 
            // BtnClipGrp
            // 
            this.BtnClipGrp.Location = new System.Drawing.Point(5, 5);
            this.BtnClipGrp.Name = "BtnClipGrp";
            this.BtnClipGrp.Size = new System.Drawing.Size(80, 25);
            this.BtnClipGrp.TabIndex = 0;
            this.BtnClipGrp.Text = "グループ追加";
            this.BtnClipGrp.UseVisualStyleBackColor = true;
            this.BtnClipGrp.Click += new System.EventHandler(this.BtnClipGrp_Click);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(320, 80);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(75, 20);
            this.label14.TabIndex = 10;
            this.label14.Text = "定型文章";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BtnClipSep
            // 
            this.BtnClipSep.Location = new System.Drawing.Point(90, 5);
            this.BtnClipSep.Name = "BtnClipSep";
            this.BtnClipSep.Size = new System.Drawing.Size(80, 25);
            this.BtnClipSep.TabIndex = 1;
            this.BtnClipSep.Text = "区切り追加";
            this.BtnClipSep.UseVisualStyleBackColor = true;
            this.BtnClipSep.Click += new System.EventHandler(this.BtnClipSep_Click);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(320, 35);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(150, 20);
            this.label11.TabIndex = 8;
            this.label11.Text = "表示タイトル（※省略可）";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BtnClipDown
            // 
            this.BtnClipDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnClipDown.Location = new System.Drawing.Point(90, 285);
            this.BtnClipDown.Name = "BtnClipDown";
            this.BtnClipDown.Size = new System.Drawing.Size(80, 25);
            this.BtnClipDown.TabIndex = 6;
            this.BtnClipDown.Text = "↓下へ移動";
            this.BtnClipDown.UseVisualStyleBackColor = true;
            this.BtnClipDown.Click += new System.EventHandler(this.BtnClipDown_Click);
            // 
            // TbxClipTitle
            // 
            this.TbxClipTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TbxClipTitle.Location = new System.Drawing.Point(320, 55);
            this.TbxClipTitle.Name = "TbxClipTitle";
            this.TbxClipTitle.Size = new System.Drawing.Size(270, 19);
            this.TbxClipTitle.TabIndex = 9;
            // 
            // BtnClipApp
            // 
            this.BtnClipApp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClipApp.Location = new System.Drawing.Point(510, 285);
            this.BtnClipApp.Name = "BtnClipApp";
            this.BtnClipApp.Size = new System.Drawing.Size(80, 25);
            this.BtnClipApp.TabIndex = 15;
            this.BtnClipApp.Text = "適用";
            this.BtnClipApp.UseVisualStyleBackColor = true;
            this.BtnClipApp.Click += new System.EventHandler(this.BtnClipApp_Click);
            // 
            // BtnClipUp
            // 
            this.BtnClipUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnClipUp.Location = new System.Drawing.Point(5, 285);
            this.BtnClipUp.Name = "BtnClipUp";
            this.BtnClipUp.Size = new System.Drawing.Size(80, 25);
            this.BtnClipUp.TabIndex = 5;
            this.BtnClipUp.Text = "↑上へ移動";
            this.BtnClipUp.UseVisualStyleBackColor = true;
            this.BtnClipUp.Click += new System.EventHandler(this.BtnClipUp_Click);
            // 
            // BtnClipDel
            // 
            this.BtnClipDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnClipDel.ForeColor = System.Drawing.Color.Red;
            this.BtnClipDel.Location = new System.Drawing.Point(230, 285);
            this.BtnClipDel.Name = "BtnClipDel";
            this.BtnClipDel.Size = new System.Drawing.Size(80, 25);
            this.BtnClipDel.TabIndex = 7;
            this.BtnClipDel.Text = "削除";
            this.BtnClipDel.UseVisualStyleBackColor = true;
            this.BtnClipDel.Click += new System.EventHandler(this.BtnClipDel_Click);
            // 
            // ClipfixCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GbxClipSpStrBtn);
            this.Controls.Add(this.CmbClipPasteSp);
            this.Controls.Add(this.BtnClipGrp);
            this.Controls.Add(this.BtnClipPasteSp);
            this.Controls.Add(this.BtnClipDel);
            this.Controls.Add(this.BtnClipBrk);
            this.Controls.Add(this.BtnClipUp);
            this.Controls.Add(this.TvwClipfix);
            this.Controls.Add(this.BtnClipApp);
            this.Controls.Add(this.TbxClipText);
            this.Controls.Add(this.TbxClipTitle);
            this.Controls.Add(this.BtnClipAdd);
            this.Controls.Add(this.BtnClipDown);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.BtnClipSep);
            this.Name = "ClipfixCtrl";
            this.Size = new System.Drawing.Size(595, 315);
            this.GbxClipSpStrBtn.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
    }
}
