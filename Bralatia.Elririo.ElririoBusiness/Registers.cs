/*
 * Builds a registration machine code from hardware identifiers read through WMI. The baseboard
 * product, the processor ID and the first disk drive's PNP device ID are joined, then hashed with
 * SHA1 and then MD5, each digest cut to 16 hex characters. GetMachineCode0 is the public entry,
 * and on the way it runs SetIsNT. SetIsNT may copy dbghelp.dll into the system directory, then
 * sets IsNT by probing a Windows NT registry key. If WMI yields nothing, the code prompts the user
 * and launches a WMI installer. GetOrderCode0 derives a second code from a machine code.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Management;
using Microsoft.Win32;
using System.Web.Security;
using System.Diagnostics;
namespace Bralatia.Elririo.ElririoBusiness
{
    /// <summary>
    /// 包含系统的[注册相关]的相关属性和方法
    /// </summary>
    public class Registers
    {
        /// <summary>
        /// Starts true and changes only inside SetIsNT, which only GetMachineCode0 calls; reading
        /// IsNT before that call returns true.
        /// </summary>
        private bool isNT = true;
        /// <summary>
        /// 构造器
        /// </summary>
        public Registers()
        {
        }
        /// <summary>
        /// 属性 - 判断系统是否是NT系统
        /// </summary>
        public bool IsNT
        {
            // Read-only, so callers cannot override the probe result.
            get { return this.isNT; }
        }
        /// <summary>
        /// 方法 - 检查并设置系统是否是NT系统
        /// </summary>
        private void SetIsNT()
        {
            // Copy errors, such as lacking write access to the system directory, are swallowed
            // here so the NT probe below still runs.
            try
            {
                string iDbFileName = Environment.SystemDirectory + "\\" + "dbghelp.dll";
                if (!File.Exists(iDbFileName))
                {
                    string iFileName = "";
                    // Relative paths resolve against the current working directory. Files is
                    // checked first, then Files two levels up; only the first hit is copied.
                    if (File.Exists("Files" + "/" + "dbghelp.dll"))
                    {
                        iFileName = "Files" + "/" + "dbghelp.dll";
                        // Overwrite is true, though this branch runs only when the target file is
                        // missing.
                        File.Copy(iFileName, iDbFileName, true);
                    }
                    else if (File.Exists("../.." + "/" + "Files" + "/" + "dbghelp.dll"))
                    {
                        iFileName = "../.." + "/" + "Files" + "/" + "dbghelp.dll";
                        File.Copy(iFileName, iDbFileName, true);
                    }
                    else
                    {
                        // Shown only when neither source exists; execution still continues to the
                        // NT probe.
                        MessageBox.Show("数据文件找不到！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch
            {
            }
            try
            {
                // GetVersion is used only as a probe. Its product name is discarded; success sets
                // isNT true, and any exception, such as a missing key, sets it false.
                GetVersion();
                isNT = true;
            }
            catch
            {
                isNT = false;
            }
        }
        /// <summary>
        /// 方法 - 取得系统的产品名称
        /// </summary>
        /// <returns>返回系统的产品名称</returns>
        private string GetVersion()
        {
            string temp = "";
            RegistryKey UserRegistry = Registry.LocalMachine;
            // OpenSubKey returns null when the key is absent, and the next line then throws; a
            // missing ProductName value also throws at ToString. Nothing here catches either, so
            // callers treat the exception as the answer.
            UserRegistry = UserRegistry.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion");
            temp = UserRegistry.GetValue("ProductName").ToString();
            return temp;
        }
        /// <summary>
        /// 方法 - 取得机器码0（主机板ID+CPUID+第一硬盘ID）
        /// </summary>
        /// <returns>返回机器码0</returns>
        public string GetMachineCode0()
        {
            // Computed before SetIsNT, so the WMI values do not depend on the file copy or the
            // probe.
            string machineCode = GetWMIMachineCode0();
            try
            {
                SetIsNT();
            }
            catch
            {
            }
            // Each WMI reader returns an empty string on error, so the joined string is empty only
            // when all three returned empty or null.
            if (machineCode == "")
            {
                MessageBox.Show("系统需要安装 WMI（Windows管理架构：Windows Management Instructmentation）；请点击“确定”后，关闭蓝桥进销存登录界面再继续安装！", "蓝桥友情提醒", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Both calls share this try. If the NT key read fails, or starting wmisnmp.exe
                // throws, the catch launches wmi9x.exe instead.
                try
                {
                    GetVersion();
                    RunWMI("wmisnmp.exe");
                }
                catch
                {
                    RunWMI("wmi9x.exe");
                }
                // An empty string tells the caller no code could be made.
                return "";
            }
            else
            {
                // A separate WMI query checks the disk ID alone, since the joined string can be
                // non-empty while the disk part is empty.
                if (GetWMIHardDiskID() == "")
                {
                    MessageBox.Show("您的电脑由于某种原因，无法生成注册码；请与蓝桥软件公司联系！", "蓝桥友情提醒", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }
                else
                {
                    // SHA1 gives 40 uppercase hex characters, and the first 16 are kept. Those 16
                    // are hashed with MD5 (32 characters) and cut to 16 again, so the result is
                    // always 16 uppercase hex characters and is the same for the same hardware
                    // strings.
                    machineCode = FormsAuthentication.HashPasswordForStoringInConfigFile(machineCode, "SHA1").Substring(0, 16);
                    machineCode = FormsAuthentication.HashPasswordForStoringInConfigFile(machineCode, "MD5").Substring(0, 16);
                    return machineCode;
                }
            }
        }
        /// <summary>
        /// 方法 - 取得WMI机器码0（主机板ID+CPUID+第一硬盘ID）
        /// </summary>
        /// <returns>返回WMI机器码0（主机板ID+CPUID+第一硬盘ID）</returns>
        private string GetWMIMachineCode0()
        {
            // Order is baseboard, CPU, then disk, and reordering changes every code; a null from a
            // reader joins as empty.
            return GetWMIBaseBordID() + GetWMICpuID() + GetWMIHardDiskID();
        }
        /// <summary>
        /// 方法 - 激活WMI安装程序
        /// </summary>
        /// <param name="iFileName">WMI安装程序文件名</param>
        public void RunWMI(string iFileName)
        {
            // Lookup mirrors SetIsNT: Files under the working directory first, then Files two
            // levels up.
            string fileName = "";
            if (File.Exists("Files" + "/" + iFileName))
                fileName = "Files" + "/" + iFileName;
            else if (File.Exists("../.." + "/" + "Files" + "/" + iFileName))
                fileName = "../.." + "/" + "Files" + "/" + iFileName;
            // Process.Start hands the file to the shell without waiting, so GetMachineCode0
            // returns before the installer finishes.
            if (fileName != "")
                Process.Start(fileName);
            else
                MessageBox.Show("系统找不到 WMI（Windows管理架构：Windows Management Instructmentation）安装程序！", "蓝桥友情提醒", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// 方法 - 取得主机板ID
        /// </summary>
        /// <returns>返回主机板ID</returns>
        private string GetWMIBaseBordID()
        {
            try
            {
                // Enumerates Win32_BaseBoard through WMI; if WMI is unavailable the call throws
                // and the catch returns empty.
                ManagementClass managementClass = new ManagementClass("Win32_BaseBoard");
                ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
                // Stays null when no instance exists, and that null is returned as is, not
                // converted to empty.
                string info = null;
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    // Only the first instance is read; a null Product value makes ToString throw,
                    // which the catch turns into an empty string.
                    info = managementObject.Properties["Product"].Value.ToString();
                    break;
                }
                return info;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 方法 - 取得CPUID
        /// </summary>
        /// <returns>返回CPUID</returns>
        private string GetWMICpuID()
        {
            try
            {
                ManagementClass managementClass = new ManagementClass("Win32_Processor");
                ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
                string info = null;
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    // Only the first processor's ProcessorID is used.
                    info = managementObject.Properties["ProcessorID"].Value.ToString();
                    break;
                }
                return info;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 方法 - 取得第一硬盘ID
        /// </summary>
        /// <returns>返回第一硬盘ID</returns>
        private string GetWMIHardDiskID()
        {
            try
            {
                ManagementClass managementClass = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
                string info = null;
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    // Only the drive WMI lists first is used.
                    info = managementObject.Properties["PNPDeviceID"].Value.ToString();
                    break;
                }
                return info;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 方法 - 取得WinNT信息机器码
        /// </summary>
        /// <returns>返回机器码</returns>
        private string GetNTMachineCode0()
        {
            // Joins five registry values from processor 0 and the system BIOS key, then applies
            // the same SHA1-then-MD5 scheme as GetMachineCode0, keeping 16 characters each time;
            // any missing key or value throws out of this method.
            string temp = GetNTCPUProcessorNameString() + GetNTBIOSSystemBiosDate() + GetNTBIOSIdentifier() + GetNTCPUIdentifier() + GetNTCPUVendorIdentifier();
            temp = FormsAuthentication.HashPasswordForStoringInConfigFile(temp, "SHA1").Substring(0, 16);
            temp = FormsAuthentication.HashPasswordForStoringInConfigFile(temp, "MD5").Substring(0, 16);
            return temp;
        }
        /// <summary>
        /// 方法 - 取得CPU的 ProcessorNameString
        /// </summary>
        /// <returns>返回CPU的 ProcessorNameString</returns>
        private string GetNTCPUProcessorNameString()
        {
            string temp = "";
            RegistryKey UserRegistry = Registry.LocalMachine;
            // Only processor entry 0 is read.
            UserRegistry = UserRegistry.OpenSubKey("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0");
            temp = UserRegistry.GetValue("ProcessorNameString").ToString();
            return temp;
        }
        /// <summary>
        /// 方法 - 取得CPU的 Identifier
        /// </summary>
        /// <returns>返回CPU的 Identifier</returns>
        private string GetNTCPUIdentifier()
        {
            string temp = "";
            RegistryKey UserRegistry = Registry.LocalMachine;
            UserRegistry = UserRegistry.OpenSubKey("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0");
            temp = UserRegistry.GetValue("Identifier").ToString();
            return temp;
        }
        /// <summary>
        /// 方法 - 取得CPU的 VendorIdentifier
        /// </summary>
        /// <returns>返回CPU的 VendorIdentifier</returns>
        private string GetNTCPUVendorIdentifier()
        {
            string temp = "";
            RegistryKey UserRegistry = Registry.LocalMachine;
            UserRegistry = UserRegistry.OpenSubKey("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0");
            temp = UserRegistry.GetValue("VendorIdentifier").ToString();
            return temp;
        }
        /// <summary>
        /// 方法 - 取得BIOS的 Identifier
        /// </summary>
        /// <returns>返回BIOS的 Identifier</returns>
        private string GetNTBIOSIdentifier()
        {
            string temp = "";
            RegistryKey UserRegistry = Registry.LocalMachine;
            UserRegistry = UserRegistry.OpenSubKey("HARDWARE\\DESCRIPTION\\System");
            temp = UserRegistry.GetValue("Identifier").ToString();
            return temp;
        }
        /// <summary>
        /// 方法 - 取得BIOS的 SystemBiosDate
        /// </summary>
        /// <returns>返回BIOS的 SystemBiosDate</returns>
        private string GetNTBIOSSystemBiosDate()
        {
            string temp = "";
            RegistryKey UserRegistry = Registry.LocalMachine;
            UserRegistry = UserRegistry.OpenSubKey("HARDWARE\\DESCRIPTION\\System");
            temp = UserRegistry.GetValue("SystemBiosDate").ToString();
            return temp;
        }
        #region 9X注册表的操作定义
        /// <summary>
        /// 方法 - 取得注册表 - 9X版 - 机器码0
        /// </summary>
        /// <returns>返回9X机器码0</returns>
        private string Get9xMachineCode0()
        {
            // Same hashing scheme as the NT variant, applied to four values from one Enum key; the
            // join order fixes the result.
            string temp = Get9xBIOSBIOSVersion() + Get9xBIOSBIOSDate() + Get9xBIOSClassGUID() + Get9xBIOSHardwareID();
            temp = FormsAuthentication.HashPasswordForStoringInConfigFile(temp, "SHA1").Substring(0, 16);
            temp = FormsAuthentication.HashPasswordForStoringInConfigFile(temp, "MD5").Substring(0, 16);
            return temp;
        }
        /// <summary>
        /// 方法 - 取得BIOS的 BIOSVersion
        /// </summary>
        /// <returns>返回BIOS的 BIOSVersion</returns>
        private string Get9xBIOSBIOSVersion()
        {
            string temp = "";
            RegistryKey UserRegistry = Registry.LocalMachine;
            // Where this key is absent, OpenSubKey returns null and GetValue throws; nothing here
            // catches it.
            UserRegistry = UserRegistry.OpenSubKey("Enum\\Root\\*PNP0C01\\0000");
            temp = UserRegistry.GetValue("BIOSVersion").ToString();
            return temp;
        }
        /// <summary>
        /// 方法 - 取得BIOS的 ClassGUID
        /// </summary>
        /// <returns>返回BIOS的 ClassGUID</returns>
        private string Get9xBIOSClassGUID()
        {
            string temp = "";
            RegistryKey UserRegistry = Registry.LocalMachine;
            UserRegistry = UserRegistry.OpenSubKey("Enum\\Root\\*PNP0C01\\0000");
            temp = UserRegistry.GetValue("ClassGUID").ToString();
            return temp;
        }
        /// <summary>
        /// 方法 - 取得BIOS的 HardwareID
        /// </summary>
        /// <returns>返回BIOS的 HardwareID</returns>
        private string Get9xBIOSHardwareID()
        {
            string temp = "";
            RegistryKey UserRegistry = Registry.LocalMachine;
            UserRegistry = UserRegistry.OpenSubKey("Enum\\Root\\*PNP0C01\\0000");
            temp = UserRegistry.GetValue("HardwareID").ToString();
            return temp;
        }
        /// <summary>
        /// 方法 - 取得BIOS的 BIOSDate
        /// </summary>
        /// <returns>返回BIOS的 BIOSDate</returns>
        private string Get9xBIOSBIOSDate()
        {
            string temp = "";
            RegistryKey UserRegistry = Registry.LocalMachine;
            UserRegistry = UserRegistry.OpenSubKey("Enum\\Root\\*PNP0C01\\0000");
            temp = UserRegistry.GetValue("BIOSDate").ToString();
            return temp;
        }
        #endregion
        /// <summary>
        /// 方法 - 取得订单码0（机器码0）
        /// </summary>
        /// <returns>返回订单码0（机器码0）</returns>
        public string GetOrderCode0(string iMachineCode)
        {
            string temp = "";
            // Four rounds, each cut to 16 hex characters: SHA1, SHA1, MD5, MD5. The same machine
            // code always gives the same 16-character order code.
            temp = FormsAuthentication.HashPasswordForStoringInConfigFile(iMachineCode, "SHA1").Substring(0, 16);
            temp = FormsAuthentication.HashPasswordForStoringInConfigFile(temp, "SHA1").Substring(0, 16);
            temp = FormsAuthentication.HashPasswordForStoringInConfigFile(temp, "MD5").Substring(0, 16);
            temp = FormsAuthentication.HashPasswordForStoringInConfigFile(temp, "MD5").Substring(0, 16);
            return temp;
        }
    }
}
