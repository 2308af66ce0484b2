using System;
using System.Windows.Forms;

namespace DS10
{
    class ListViewInputBox : TextBox
    {
        public event InputEventHandler FinishInput;                     // TextBox入力完了イベントハンドラ
        private bool finished;                                          // 入力完了したかどうか
        private InputEventArgs args = new InputEventArgs();             // TextBox入力完了イベント引数

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">親となるListView</param>
        /// <param name="item">ListViewItem</param>
        public ListViewInputBox(ListView parent, ListViewItem item, int subitem_index)
        {
            // 引数を保存
            args.index = item.Index;
            args.subitem_index = subitem_index;
            args.Title = item.SubItems[0].Text;
            // Escape reports the edited cell's text back unchanged.
            args.data = item.SubItems[subitem_index].Text;

            // サイズを設定
            int pw = 0, w, h;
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

            //親となるListView Itemから値を取得
            Text = args.data;

            //TextBoxからフォーカスが失われた時の処理をDelegate
            LostFocus += new EventHandler(textbox_LostFocus);

            // Enterキー、Escキー押下のイベントを追加
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            KeyDown += new KeyEventHandler(textbox_KeyDown);

            //編集状態にする
            Focus();
        }

        /// <summary>
        /// テキストエリアに入力された数値をリストに格納＆終了
        /// </summary>
        /// <param name="data"></param>
        private void Finish(string data)
        {
            // Enter and losing focus can both fire for one edit, so FinishInput fires only once.
            if (!finished)
            {
                finished = true;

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
        void textbox_KeyDown(object sender, KeyEventArgs e)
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
        void textbox_LostFocus(object sender, EventArgs e)
        {
            Finish(this.Text);
        }

        public class InputEventArgs : EventArgs
        {
            public int    index;
            public int    subitem_index;
            public string Title = "";
            public string data  = "";
        }

        public delegate void InputEventHandler(object sender, InputEventArgs e);
    }
}
