using System;
using System.Windows.Forms;

namespace PdfMerging.Utils
{
    /// <summary>
    /// 共通处理
    /// </summary>
    public class Common
    {
        /// <summary>
        /// 在窗口的UI线程上显示消息框，并等待用户的回答
        /// </summary>
        /// <param name="owner">所属窗口</param>
        /// <param name="text">消息内容</param>
        /// <param name="caption">标题</param>
        /// <param name="buttons">按钮</param>
        /// <param name="icon">图标</param>
        /// <returns>用户的回答</returns>
        public static DialogResult ShowMessageBox( Form owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon )
        {
            // Once the owner has been closed there is no window left to show the box on, as
            // when FrmMerge is closed while its merge runs: nobody is asked.
            if ( owner.IsDisposed || ! owner.IsHandleCreated )
            {
                return DialogResult.None;
            }

            // Called from a worker thread, the box is shown on the form's UI thread, and Invoke
            // waits until the user has answered. The owner may still be closed after the check
            // above; Invoke then throws, and nobody is asked.
            if ( owner.InvokeRequired )
            {
                try
                {
                    return ( DialogResult ) owner.Invoke( new Func<DialogResult>( () => MessageBox.Show( owner, text, caption, buttons, icon ) ) );
                }
                catch ( InvalidOperationException )
                {
                    return DialogResult.None;
                }
            }

            return MessageBox.Show( owner, text, caption, buttons, icon );
        }// end ShowMessageBox
    }
}
