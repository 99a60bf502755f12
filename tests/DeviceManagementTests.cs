/*
 * xUnit tests that run DeviceManagementBW against a live database. They check device grouping, one
 * patient's feature row, null results with error logging, and culture-dependent country names and
 * translations.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;

using MySqlConnector;
using Solmetix.DeviceManagement.BW;
using Solmetix.DeviceManagement.Contract;
using Xunit;

namespace Solmetix.DeviceManagement.Tests
{
    /// <summary>
    /// Runs against the sample rows that stubs/sqlserver.sh loads.
    /// </summary>
    public class DeviceManagementTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own
        /// DeviceManagementBW.
        /// </summary>
        private readonly IDeviceManagement management = new DeviceManagementBW();

        static DeviceManagementTests()
        {
            // The static constructor registers the provider once, before any test touches the
            // database.
            DbProviderFactories.RegisterFactory("MySqlConnector", MySqlConnectorFactory.Instance);
        }

        [Fact]
        public void GetAllDevicesGroupsConsecutiveRowsWithTheirTypesAndModels()
        {
            List<DeviceInformation> devices = management.GetAllDevices();

            Assert.Equal(2, devices.Count);
            Assert.Equal(1, devices[0].ID);
            Assert.Equal("GX-100", devices[0].Name);
            // Device 1 supports only Cable, and its model text is an empty string rather than
            // null.
            Assert.Equal(new[] { DeviceSupportType.Cable }, devices[0].SupportedDeliveryTypes);
            Assert.Equal(string.Empty, devices[0].ModelInformation);
            Assert.Equal(2, devices[1].ID);
            // Delivery types must come back in this order, Cable then Wireless.
            Assert.Equal(new[] { DeviceSupportType.Cable, DeviceSupportType.Wireless }, devices[1].SupportedDeliveryTypes);
            Assert.Equal("A1, \nB2", devices[1].ModelInformation);
        }

        [Fact]
        public void GetDeviceFeatureInformationReadsThePatientsRow()
        {
            DeviceFeatureInfo features = management.GetDeviceFeatureInformation(1, 10);

            // Patient 10 of company 1 uses device 2 in the sample rows.
            Assert.Equal(2, features.DeviceId);
            Assert.Equal(3, features.UDFVersion);
            Assert.Equal(1, features.UDFFamilyVersion);
            Assert.Equal(4, features.UDFFamilyContentVersion);
            Assert.True(features.IsPatientMessagesSupported);
        }

        [Fact]
        public void GetDeviceFeatureInformationGivesNullForNoRowAndLogsARowThatDoesNotParse()
        {
            // The original writer is saved so the finally block can restore it; otherwise later
            // tests would keep writing into this StringWriter.
            TextWriter standardError = Console.Error;
            StringWriter error = new StringWriter();

            Console.SetError(error);
            try
            {
                Assert.Null(management.GetDeviceFeatureInformation(1, 99));
                // This check must come before the second call, because the StringWriter
                // accumulates everything written to it.
                Assert.Equal(string.Empty, error.ToString());

                // Patient 11 has a row, but a value in it overflows during conversion, so the call
                // gives null and logs the exception's name.
                Assert.Null(management.GetDeviceFeatureInformation(1, 11));
                Assert.Contains("OverflowException", error.ToString());
            }
            finally
            {
                Console.SetError(standardError);
            }
        }

        [Fact]
        public void GetLocalizedCountryNameFromIdGivesTheNameInTheCurrentCulture()
        {
            Assert.Equal("United States", InCulture("en", () => management.GetLocalizedCountryNameFromId(840)));
            Assert.Equal("Deutschland", InCulture("de", () => management.GetLocalizedCountryNameFromId(276)));
        }

        [Fact]
        public void GetDeviceTranslationsFollowsTheUICultureWithNeutralFallback()
        {
            Dictionary<string, string> german = InCulture("de", () => management.GetDeviceTranslations());
            Dictionary<string, string> french = InCulture("fr", () => management.GetDeviceTranslations());

            // German has Device but not UDFFamilyContentVersion, so that key falls back to the
            // neutral English text.
            Assert.Equal("Gerät", german["Device"]);
            Assert.Equal("UDF family content version", german["UDFFamilyContentVersion"]);
            // French has no translation for Device, so the neutral text is given.
            Assert.Equal("Device", french["Device"]);
            // Keys come from the neutral resource set whatever the culture, so both dictionaries
            // hold the same keys in the same order.
            Assert.Equal(german.Keys, french.Keys);
        }

        /// <summary>
        /// Sets both cultures to the named one, runs the job and restores the previous cultures
        /// even if the job throws, so a culture cannot leak into later tests on the thread.
        /// </summary>
        private static T InCulture<T>(string name, Func<T> job)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo uiCulture = CultureInfo.CurrentUICulture;

            CultureInfo.CurrentCulture = new CultureInfo(name);
            CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture;
            try
            {
                return job();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                CultureInfo.CurrentUICulture = uiCulture;
            }
        }
    }
}
