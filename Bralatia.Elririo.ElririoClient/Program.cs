/*
 * Starts the client. If the registration check fails, it shows frmSoftwareRegisterNow and quits
 * when the check still fails. It then shows frmLogin and runs frmMain with the login's Assist only
 * when the login returns OK.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// 程序入口：先检查注册，再登录，然后打开主窗口。
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main()
		{
			if (!IsRegistered())
			{
				// 未注册时先打开注册窗口，关闭后仍未注册则退出。
				new frmSoftwareRegisterNow().ShowDialog();
				if (!IsRegistered())
					return;
			}
			frmLogin login = new frmLogin();
			if (login.ShowDialog() == DialogResult.OK)
				Application.Run(new frmMain(login.Assist));
		}

		/// <summary>
		/// 方法 - 注册文件的第一行是否为本机的序列号
		/// </summary>
		public static bool IsRegistered()
		{
			Registers register = new Registers();
			string machineCode = register.GetMachineCode0();
			if (machineCode == null || machineCode == "")
				return false;
			string fileName = "";
			// The path is relative to the working directory: first under Files, then two levels
			// up. If neither file exists, the check fails.
			if (File.Exists("Files/ElririoBralatia.dll"))
				fileName = "Files/ElririoBralatia.dll";
			else if (File.Exists("../../Files/ElririoBralatia.dll"))
				fileName = "../../Files/ElririoBralatia.dll";
			else
				return false;
			StreamReader reader = new StreamReader(fileName);
			string order = reader.ReadLine();
			reader.Close();
			// An empty file gives a null first line and counts as unregistered.
			return order != null && order.Trim() == register.GetOrderCode0(machineCode);
		}
	}
}
