using System;
using System.Windows;
using System.Windows.Controls;

namespace ZendaFen
{
    internal static class Window1Panels
    {
        internal static void ShowToolTips(DependencyObject element, bool show)
        {
            ToolTipService.SetIsEnabled(element, show);
            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                if (child is DependencyObject)
                {
                    ShowToolTips((DependencyObject)child, show);
                }
            }
        }

        internal static string ReadCard(ref IntPtr handle, string readerName)
        {
            byte mode = (byte)(EnvironmentCheck.IsKioskOperationMode() ? 1 : 0);
            ReaderConfig config = default(ReaderConfig);
            config.DeviceName = readerName;
            ReaderApi.bq(ref handle, ref config, mode);
            if ((config.StatusFlags & 512u) == 512u)
            {
                return MessageText.inUseString();
            }
            if ((config.StatusFlags & 16u) == 16u || config.DescriptorLength <= 0)
            {
                return MessageText.notReadyString();
            }
            return HexFormatter.ToHex(config.Descriptor[..config.DescriptorLength]);
        }
    }
}
