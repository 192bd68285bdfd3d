using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using ZendaFen;

internal sealed partial class RegisterReportWriter
{
	internal void st_copy_Serial(ref IntPtr pointer, S_623_REGISTER_SETTINGS[] settings) => ReadRegisterStructs(ref pointer, settings);

	internal void st_copy_Serial(TORTENIXCardMan5x21_CLContent view, S_623_REGISTER_SETTINGS[] settings) => st_copy_View(view, settings);

	internal void st_copy_View(TORTENIXCardMan5x21_CLContent view, S_623_REGISTER_SETTINGS[] settings)
	{
		try
		{
			Logger.oh(StringTable.qp(-1287352798) + view.ToString(), "", "", StringTable.qp(-1287352632), "CardDataBinder.st_copy_View", true);
			for (int j = 0; j < settings.Length && j < (int)settings[0].m_Antenna_Count; j++)
			{
				StringBuilder text = new StringBuilder();
				for (int n = 0; n < (int)settings[j].m_dwBufSize; n++)
				{
					text.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[n]);
				}
				TabItem tab = new TabItem();
				tab.Header = StringTable.qp(-1287352604) + (j + 1).ToString();
				tab.Content = new TextBox { Text = text.ToString(), IsReadOnly = true, TextWrapping = TextWrapping.Wrap };
				view.SCANMODE.Items.Add(tab);
			}
		}
		catch (Exception ex)
		{
			Logger.oh(ex.ToString(), StringTable.qp(-1287352978), "CardDataBinder.st_copy_View");
		}
		Logger.oh(StringTable.qp(-1287352972), "", "", StringTable.qp(-1287352632), "CardDataBinder.st_copy_View", false);
	}

	internal void RenderAntennaDump(ReaderControl_ELBETO_5127_CK_CL view, ConfigurationMetadata metadata)
	{
		try
		{
			Logger.oh(StringTable.qp(-1287352798) + view.ToString(), "", "", StringTable.qp(-1287352632), "CardDataBinder.RenderAntennaDump", true);
			foreach (UIElement child in view.rfid.Children)
			{
				if (child is RFIDAntenna)
				{
					((RFIDAntenna)child).st_RFIDInfo.Text = FormatDumpText(metadata.MemoryDump);
				}
			}
		}
		catch (Exception ex)
		{
			Logger.oh(ex.ToString(), StringTable.qp(-1287352978), "CardDataBinder.RenderAntennaDump");
		}
		Logger.oh(StringTable.qp(-1287352972), "", "", StringTable.qp(-1287352632), "CardDataBinder.RenderAntennaDump", false);
	}

	internal void st_copy_UConly(ReaderControl_ELBETO_5127_CK_CL view, ConfigurationMetadata system)
	{
		try
		{
			Logger.oh(StringTable.qp(-1287352798) + view.ToString(), "", "", StringTable.qp(-1287352632), "CardDataBinder.st_copy_UConly", true);
			foreach (UIElement child in view.rfid.Children)
			{
				if (child is RFIDAntenna)
				{
					((RFIDAntenna)child).st_RFIDInfo.Text = system.DeviceName + Environment.NewLine + HexFormatter.ToHex(system.Info);
				}
			}
		}
		catch (Exception ex)
		{
			Logger.oh(ex.ToString(), StringTable.qp(-1287352978), "CardDataBinder.st_copy_UConly");
		}
		Logger.oh(StringTable.qp(-1287352972), "", "", StringTable.qp(-1287352632), "CardDataBinder.st_copy_UConly", false);
	}
}
