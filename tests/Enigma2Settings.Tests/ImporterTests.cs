/*
 * Checks that Importer.readBouquets loads the Settings folder, with the flag true for tv and false
 * for radio. It checks bouquet order and names, the bouquet, service and transponder totals, and
 * the four lamedb lines kept for each service. It also checks that a folder without its bouquets
 * file throws FileNotFoundException.
 */
using System;
using System.IO;
using System.Linq;
using Enigma2Settings;
using Xunit;

namespace Enigma2Settings.Tests
{
    public class ImporterTests
    {
        /// <summary>
        /// Built from the app domain base directory, so the Settings test data must be copied into
        /// the build output.
        /// </summary>
        internal static readonly string Settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings");

        [Fact]
        public void ReadsTheBouquetsInOrderWithTheLamedbLinesOfTheirServices()
        {
            // The lamedb here ends with a blank line.
            Bouquet tv = Importer.readBouquets(Settings, true, "");
            Bouquet radio = Importer.readBouquets(Settings, false, "");

            Assert.Equal(new[] { "News", "Movies" }, tv.GetUserBouquetKeys().Select(key => tv.GetUserBouquet(key).GetGroupName()));
            Assert.Equal(new[] { 2, 5, 4 }, new[] { tv.AllUserBouquetsNumber(), tv.AllServicesNumber(), tv.AllTranspondersNumber() });
            Assert.Equal(new[] { 1, 1, 1 }, new[] { radio.AllUserBouquetsNumber(), radio.AllServicesNumber(), radio.AllTranspondersNumber() });
            // Each service comes back as four strings: the service reference, its name, the
            // provider line and the tab-indented transponder line.
            Assert.Equal(new[] {
                new[] { "6dca:00c00000:044d:0001:1:0", "Sky News", "p:BSkyB,c:000064", "\ts 11538000:22000000:0:2:192:2:0" },
                new[] { "2b66:00c00000:03f3:0001:25:0", "Sky Cinema HD", "p:Sky,c:000001", "\ts 11914500:27500000:1:3:192:2:0" }
            }, tv.GetUserBouquet(0).GetServices());
            Assert.Equal(new[] { "0001:eeee0000:0001:2174:1:1", "Rai 1", "p:RAI", "\tt 482000000:1:5:5:3:1:4:4:2" }, tv.GetUserBouquet(1).GetServices()[1]);
            Assert.Equal("Radio One", radio.GetUserBouquet(0).GetServices()[0][1]);
        }

        [Fact]
        public void ReadingAFolderWithoutItsBouquetsFileThrows()
        {
            // The base directory holds the Settings folder but not a bouquets file of its own, so
            // the read must fail.
            Assert.Throws<FileNotFoundException>(() => Importer.readBouquets(AppDomain.CurrentDomain.BaseDirectory, true, ""));
        }
    }
}
