using System.Collections.Specialized;
using System.Configuration;
using System.Xml.Linq;

namespace AmanuensisWinPC.Properties
{
    /// <summary>
    /// Keeps the user settings in an XML file in the user's application data folder, since the
    /// configuration file provider of Mono does not write them back.
    /// </summary>
    public class UserFileSettingsProvider : SettingsProvider
    {
        public override string ApplicationName { get; set; } = "Amanuensis";

        private static string FilePath => Path.Combine(Application.UserAppDataPath, "user.config");

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name ?? nameof(UserFileSettingsProvider), config);
        }

        private static XElement Load()
        {
            return File.Exists(FilePath) ? XElement.Load(FilePath) : new XElement("settings");
        }

        /// <summary>
        /// A saved value replaces the default of its setting.
        /// </summary>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties)
        {
            XElement saved = Load();
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in properties)
            {
                SettingsPropertyValue value = new SettingsPropertyValue(property);
                XElement element = saved.Element(property.Name);
                if (element != null)
                {
                    value.SerializedValue = element.Value;
                }
                values.Add(value);
            }
            return values;
        }

        /// <summary>
        /// Writes the settings changed since they were read; the others keep their saved value or
        /// their default.
        /// </summary>
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection values)
        {
            XElement saved = Load();
            foreach (SettingsPropertyValue value in values)
            {
                if (value.IsDirty)
                {
                    saved.SetElementValue(value.Name, value.SerializedValue);
                }
            }
            saved.Save(FilePath);
        }
    }
}
