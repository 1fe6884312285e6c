using System.IO;
using System.Xml.Serialization;


namespace Bralatia.Elririo.ElririoConfiguration
{
	// 配置类
	public class ModuleConfig
	{
		// 读取设置
		public static ModuleSettings GetSettings()
		{
			try
			{
				ModuleSettings settings;
				string filePath = "";
				// Relative paths resolve against the current working directory: the local Config
				// folder wins over the one two levels up.
				if (File.Exists("Config/Elririo.Config"))  filePath = "Config/Elririo.Config";
				else if (File.Exists("../../Config/Elririo.Config"))  filePath = "../../Config/Elririo.Config";
								
				if (filePath != "")
				{
					XmlSerializer serializer = new XmlSerializer(typeof(ModuleSettings));					
					using (FileStream fs = new FileStream(filePath, FileMode.Open))
						settings = (ModuleSettings)serializer.Deserialize(fs);
				}
				else
				{
					settings = new ModuleSettings();
				}
				return settings;
			}
			catch
			{
				// Any failure, such as malformed XML or a locked file, yields null rather than
				// defaults, so callers must check for null.
				return null;
			}			
		}

		// 保存设置
		// A file that cannot be written throws to the caller, so a failed save is not taken as saved.
		public static void  SaveSettings(ModuleSettings settings)
		{
			string filePath = "";
			if (File.Exists("Config/Elririo.Config"))  filePath = "Config/Elririo.Config";
			else if (File.Exists("../../Config/Elririo.Config"))  filePath = "../../Config/Elririo.Config";                

			// Saving only overwrites an existing file; if neither path exists, nothing is
			// written and no file is created.
			if (filePath != "")
			{
				XmlSerializer serializer = new XmlSerializer(typeof(ModuleSettings));
				// The XML is made first and the file cut to its length only after it is written, so a
				// save that fails (the file held by another) leaves the old settings in the file.
				MemoryStream xml = new MemoryStream();
				serializer.Serialize(xml, settings);
				using (FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate))
				{
					xml.WriteTo(fs);
					fs.SetLength(xml.Length);
				}
			}
		}
	}

	//参数类
	public class ModuleSettings
	{
		private string  connectionString  = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=Data\Elririo.mdb;JET OLEDB:Database Password=<database-password>";
        private string connectionString1 = @"";

		/// <summary>
		/// XmlSerializer requires this public parameterless constructor.
		/// </summary>
		public ModuleSettings(){}

        [XmlElement]
        public string ConnectionString1
        {
            get { return connectionString1; }
            set { connectionString1 = value; }
        }

		public string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; }
		}
	}
}
