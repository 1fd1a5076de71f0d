/*
 * Shows a Yes/No or Yes/No/Cancel question box with custom button captions. Show stores the
 * captions in static fields and installs a CBT hook on the current thread before the standard box
 * opens. The hook callback writes the captions into the buttons and then removes itself.
 */
using com.renvonix.utils.windows;
using System.Windows.Forms;
using System;

namespace com.renvonix.utils {
    public class MessageBoxEx {
        static IntPtr g_hHook = IntPtr.Zero;
        /// <summary>
        /// Held in a static field so that the delegate passed to SetWindowsHookEx stays referenced
        /// while the hook is installed.
        /// </summary>
        static HookProc g_hookProc = new HookProc(HookWndProc);
        static string yes;
        static string cancel;
        static string no;
        public static DialogResult Show(string text, string caption, string yes, string no, string cancel = "") {
            MessageBoxEx.yes = yes;
            MessageBoxEx.cancel = cancel;
            MessageBoxEx.no = no;
            g_hHook = User32.SetWindowsHookEx(HookType.WH_CBT, g_hookProc, IntPtr.Zero, Kernel32.GetCurrentThreadId());

            // An empty cancel caption selects the two-button layout.
            if (cancel == "") {
                return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            } else {
                return MessageBox.Show(text, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            }
        }

        private static int HookWndProc(int nCode, IntPtr wParam, IntPtr lParam) {
            // When nCode equals the WH_CBT value, wParam is taken as the dialog handle and the
            // controls whose IDs match the Yes, No and Cancel results get the stored captions. The
            // hook is then removed, so only this first match is handled.
            if (nCode == (int)HookType.WH_CBT) {
                IntPtr msgBox = wParam;

                IntPtr hndlYes = User32.GetDlgItem(msgBox, (int)DialogResult.Yes);
                User32.SetDlgItemText(msgBox, (int)DialogResult.Yes, yes);
                IntPtr hndlNo = User32.GetDlgItem(msgBox, (int)DialogResult.No);
                User32.SetDlgItemText(msgBox, (int)DialogResult.No, no);
                IntPtr hndlCancel = User32.GetDlgItem(msgBox, (int)DialogResult.Cancel);
                User32.SetDlgItemText(msgBox, (int)DialogResult.Cancel, cancel);

                User32.UnhookWindowsHookEx(g_hHook);
            } else
                User32.CallNextHookEx(g_hHook, nCode, wParam, lParam);

            return 0;
        }
    }
}
