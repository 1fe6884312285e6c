using System.Collections;
namespace System.Management
{
	public class ManagementClass { public ManagementClass(string n) { } public ManagementObjectCollection GetInstances() { return new ManagementObjectCollection(); } }
	public class ManagementObjectCollection : IEnumerable { public IEnumerator GetEnumerator() { return new ArrayList().GetEnumerator(); } }
	public class ManagementObject { public PropertyDataCollection Properties { get { return null; } } }
	public class PropertyDataCollection { public PropertyData this[string n] { get { return null; } } }
	public class PropertyData { public object Value { get { return null; } } }
}
