/*
 * Shows a drop-down over one cell of a ListView so a range type can be picked in place, and
 * reports the result through FinishInput. The constructor fills four fixed choices, stores the
 * row's details in one shared args object, and places itself over the cell. It then hooks handlers
 * for keys, focus loss and selection changes. Enter, a new selection or focus loss pass the
 * current text to Finish, while Escape passes the data stored at construction. Finish raises the
 * event at most once.
 */
using System;
using System.Windows.Forms;

namespace DS10
{
    class ListViewInputComboBox : ComboBox
    {
        public event InputComboBoxEventHandler FinishInput;                     // ComboBox入力完了イベントハンドラ
        /// <summary>
        /// Set by the first Finish call, so any later Enter, Escape, focus-loss or selection event
        /// raises nothing more.
        /// </summary>
        private bool finished;                                                  // 入力完了したかどうか
        /// <summary>
        /// Filled in the constructor and reused by Finish, which overwrites only data before
        /// handing it to listeners.
        /// </summary>
        private InputComboBoxEventArgs args = new InputComboBoxEventArgs();     // ComboBox入力完了イベント引数

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">親となるListView</param>
        /// <param name="item">ListViewItem</param>
        public ListViewInputComboBox(ListView parent, ListViewItem item, int subitem_index)
        {
            this.Items.Add(Properties.Resources.RENGE_TYPE_PM_STR);
            this.Items.Add(Properties.Resources.RENGE_TYPE_MAX_STR);
            this.Items.Add(Properties.Resources.RENGE_TYPE_MIN_STR);
            this.Items.Add(Properties.Resources.RENGE_TYPE_UNUSE);

            // 引数を保存
            args.index = item.Index;
            args.subitem_index = subitem_index;
            args.Title = item.SubItems[0].Text;
            args.data = item.SubItems[1].Text;

            // サイズを設定
            int pw = 0, w, h;
            // The left edge is the sum of the widths of the columns before the cell; for example,
            // widths 100 and 80 with subitem_index 2 give Left 180.
            for (int i = 0; i < subitem_index; ++i)
            {
                pw += parent.Columns[i].Width;
            }
            w = item.SubItems[subitem_index].Bounds.Width;
            h = item.SubItems[subitem_index].Bounds.Height - 4;
            Parent = parent;
            Size = new System.Drawing.Size(w, h);
            Left = pw;
            Top = item.Position.Y - 1;
            
            //親となるListView Itemから他のパラメーターを取得
            Text = DS10Constants.GetRangeTypeStr(item.SubItems[subitem_index].Text);

            //TextBoxからフォーカスが失われた時の処理をDelegate
            LostFocus += new EventHandler(comboBox_LostFocus);

            // Enterキー、Escキー押下のイベントを追加
            this.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            KeyDown += new KeyEventHandler(comboBox_KeyDown);

            //編集状態にする
            Focus();

            //SelectedIndexChanged時のイベントを追加
            SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
        }

        /// <summary>
        /// テキストエリアに入力された数値をリストに格納＆終了
        /// </summary>
        /// <param name="data"></param>
        private void Finish(string data)
        {
            if (!finished)
            {
                finished = true;

                // The control is hidden before the event is raised; the finished flag set just
                // above stops any focus loss caused by hiding from raising the event again.
                Hide();
                args.data = data;

                FinishInput(this, args);
            }
        }

        /// <summary>
        /// テキストエリアのKeyペレスイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void comboBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // EnterKey
                case Keys.Enter:
                    Finish(this.Text);
                    break;

                // Esc
                case Keys.Escape:
                    // 編集前の値を返す
                    Finish(args.data);
                    break;
            }

        }

        /// <summary>
        /// テキストエリアからフォーカスが失われた時に入力完了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void comboBox_LostFocus(object sender, EventArgs e)
        {
            Finish(this.Text);
        }

        /// <summary>
        /// コンボボックスでSelectedIndex変更時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking an item ends editing at once, so listeners get the new item text without
            // needing Enter.
            Finish(this.Text);
        }

        /// <summary>
        /// index is the row, subitem_index the edited column, Title the text of the row's first
        /// column, and data the result text.
        /// </summary>
        public class InputComboBoxEventArgs : EventArgs
        {
            public int    index;
            public int    subitem_index;
            public string Title = "";
            public string data  = "";
        }

        public delegate void InputComboBoxEventHandler(object sender, InputComboBoxEventArgs e);
    }
}
