using System;
using Microsoft.Win32;
using SYTAREX.Services;
using Xunit;

namespace ZennoRia.Tests
{
    public class SytarexTests
    {
        // Settings that the program saves through sytarexRegistry.AppSetting (display toggles,
        // last folders, recent items) must load back as saved, and a setting never saved must
        // give the caller's default.
        [Fact]
        public void AppSettingLoadsBackWhatWasSavedAndDefaultsWhenMissing()
        {
            string company = "ZennoRiaTests" + Guid.NewGuid().ToString("N");
            sytarexRegistry.CompanyName = company;
            sytarexRegistry.ProductName = "SettingsTest";
            try
            {
                sytarexRegistry.AppSetting.Save("Locale", "Deutsch", "");
                sytarexRegistry.AppSetting.SaveInt("CrosshairStyle", 3);
                sytarexRegistry.AppSetting.SaveBool("ShowRulers", false, "");
                sytarexRegistry.AppSetting.Save("Probes", "[\"a\"]", "RecentItemsList");
                sytarexRegistry.AppSetting.Save("ExportFilter", "not a number");

                Assert.Equal("Deutsch", sytarexRegistry.AppSetting.Load("Locale", "English", ""));
                Assert.Equal(3, sytarexRegistry.AppSetting.LoadInt("CrosshairStyle", 1));
                Assert.False(sytarexRegistry.AppSetting.LoadBool("ShowRulers", true));
                Assert.Equal("[\"a\"]", sytarexRegistry.AppSetting.Load("Probes", "", "RecentItemsList"));
                // The same store as LoadSetting/SaveSetting: StaticAppSettings reads an int saved
                // by SaveSettingInt through AppSetting.Load.
                Assert.Equal("3", sytarexRegistry.LoadSetting("CrosshairStyle", ""));

                // Missing, in another sub key, or not convertible: the default.
                Assert.Equal("English", sytarexRegistry.AppSetting.Load("Missing", "English", ""));
                Assert.Equal("", sytarexRegistry.AppSetting.Load("Probes", "", ""));
                Assert.Equal(7, sytarexRegistry.AppSetting.LoadInt("Missing", 7));
                Assert.True(sytarexRegistry.AppSetting.LoadBool("Missing", true));
                Assert.Equal(2, sytarexRegistry.AppSetting.LoadInt("ExportFilter", 2));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\" + company, false);
                sytarexRegistry.CompanyName = null;
                sytarexRegistry.ProductName = null;
            }
        }

        // A UUID's stamp keeps the seconds: it reads back as the time the UUID was made, so UUIDs
        // made in the same minute sort by the second too (without them, one made at 12:30:45.123
        // read back as 12:30:00.123). Utility.NewUUID writes the same stamp.
        [Fact]
        public void UUIDStampReadsBackItsCreationTime()
        {
            DateTime start = DateTime.Now.AddMilliseconds(-1);
            foreach (SYTAREX.UUID id in new SYTAREX.UUID[] { SYTAREX.UUID.New(), Utility.NewUUID() })
                Assert.InRange(id.CreatedDate, start, DateTime.Now);
        }

        public class Entry { public DayOfWeek Day { get; set; } public DateTime When { get; set; } public string Name { get; set; } }

        // An object written by SerializeObject reads back with its enum and DateTime properties
        // (setting their string threw and aborted the read).
        [Fact]
        public void XmlSerializedObjectReadsBackWithEnumAndDate()
        {
            var node = new System.Xml.XmlDocument().CreateElement("Entry");
            node.SerializeObject(new Entry { Day = DayOfWeek.Friday, When = new DateTime(2020, 5, 6, 7, 8, 9), Name = "weld" });
            var read = new Entry();
            node.DeSerializeObject(read);
            Assert.Equal((DayOfWeek.Friday, new DateTime(2020, 5, 6, 7, 8, 9), "weld"), (read.Day, read.When, read.Name));
        }
    }
}
