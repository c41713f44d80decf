/*
 * Static WPF helpers: user32 imports and constants that MainWindow uses to drag its borderless
 * frame, an encoder from BitmapSource to JPEG bytes, and a recursive TreeView collapse.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Controls;
using Application = System.Windows.Forms.Application;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Tools
{
    public class ContorlsEvent
    {
        /// <summary>
        /// Non-client left-button-down; sent with HT_CAPTION as wParam, it makes Windows treat the
        /// press as a grab of the caption.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;


        public const int HT_CAPTION = 0x2;

        [DllImportAttribute("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();

        public static void TEXTBOX_ENTERED(TextBox tb, string text)
        {
        }

        public static void TEXTBOX_LEAVED(TextBox tb, string text)
        {
        }

        /// <summary>
        /// Encodes a single frame with the JPEG encoder, so the bytes are lossy and carry no alpha
        /// channel.
        /// </summary>
        public static byte[] ConvertBitmapSourceToByteArray(BitmapSource image)
        {
            byte[] data;
            BitmapEncoder encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(image));
            using (MemoryStream ms = new MemoryStream())
            {
                encoder.Save(ms);
                data = ms.ToArray();
            }
            return data;
        }

        public static void CollapseTreeviewItems(TreeView tv, TreeViewItem Item)
        {
            Item.IsExpanded = false;
            foreach (object item in Item.Items)
            {
                // Containers exist only for realized children, so unrealized or virtualized ones
                // come back null and are skipped along with their descendants.
                DependencyObject depItem = Item.ItemContainerGenerator.ContainerFromItem(item);

                if (depItem != null)
                {
                    ((TreeViewItem)depItem).IsExpanded = false;

                    if (((TreeViewItem)depItem).HasItems)
                    {
                        CollapseTreeviewItems(tv, (TreeViewItem)depItem);
                    }
                }
            }
        }
    }
}
