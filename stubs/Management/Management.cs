// Stand-in of WMI (System.Management), which Mono lacks: only what Registers calls. Each class gives at most
// one instance with the one property Registers reads, taken from this machine's /sys and /proc; none where
// the machine has no such value.
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
	public class ManagementClass
	{
		private string name;

		public ManagementClass(string name)
		{
			this.name = name;
		}

		public ManagementObjectCollection GetInstances()
		{
			ManagementObjectCollection instances = new ManagementObjectCollection();
			if (name == "Win32_BaseBoard")
				instances.Add("Product", Read("/sys/class/dmi/id/board_name"));
			else if (name == "Win32_Processor")
				instances.Add("ProcessorID", CpuSignature());
			else if (name == "Win32_DiskDrive")
				instances.Add("PNPDeviceID", FirstDisk());
			return instances;
		}

		private static string Read(string file)
		{
			return File.Exists(file) ? File.ReadAllText(file).Trim() : null;
		}

		// The CPUID signature (leaf 1, EAX) rebuilt from the first processor's family, model and stepping.
		private static string CpuSignature()
		{
			string info = Read("/proc/cpuinfo");
			if (info == null) return null;
			Match family = Regex.Match(info, @"^cpu family\s*:\s*(\d+)", RegexOptions.Multiline);
			Match model = Regex.Match(info, @"^model\s*:\s*(\d+)", RegexOptions.Multiline);
			Match stepping = Regex.Match(info, @"^stepping\s*:\s*(\d+)", RegexOptions.Multiline);
			if (!family.Success || !model.Success || !stepping.Success) return null;
			int f = int.Parse(family.Groups[1].Value), m = int.Parse(model.Groups[1].Value);
			int eax = (f < 15 ? f << 8 : 15 << 8 | (f - 15) << 20) | (m & 15) << 4 | (m >> 4) << 16 | int.Parse(stepping.Groups[1].Value);
			return eax.ToString("X8");
		}

		// The first block device with a device/ folder (a real disk): its name and its device's uevent.
		private static string FirstDisk()
		{
			if (!Directory.Exists("/sys/block")) return null;
			string[] disks = Directory.GetDirectories("/sys/block");
			Array.Sort(disks);
			foreach (string disk in disks)
				if (Directory.Exists(disk + "/device"))
					return Path.GetFileName(disk) + "\\" + Read(disk + "/device/uevent").Replace("\n", "&");
			return null;
		}
	}

	public class ManagementObjectCollection : IEnumerable
	{
		private ArrayList objects = new ArrayList();

		internal void Add(string property, string value)
		{
			if (value != null && value != "") objects.Add(new ManagementObject(property, value));
		}

		public IEnumerator GetEnumerator()
		{
			return objects.GetEnumerator();
		}
	}

	public class ManagementObject
	{
		private PropertyDataCollection properties = new PropertyDataCollection();

		internal ManagementObject(string property, string value)
		{
			properties.Values[property] = value;
		}

		public PropertyDataCollection Properties
		{
			get { return properties; }
		}
	}

	public class PropertyDataCollection
	{
		internal Hashtable Values = new Hashtable();

		public PropertyData this[string name]
		{
			get { return new PropertyData(Values[name]); }
		}
	}

	public class PropertyData
	{
		private object value;

		internal PropertyData(object value)
		{
			this.value = value;
		}

		public object Value
		{
			get { return value; }
		}
	}
}
