/*
 * Drives the setup section end to end against the in-memory TvDatabase. Import fills the form
 * controls, clicks Import (and Cancel at once if asked) and waits for the completion handler. The
 * assertions then read the list lines, the state and the stored rows. The static Row store is
 * shared by every import in the process, so each check sees rows as earlier imports left them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Enigma2Settings;
using SetupTv.Sections;
using TvDatabase;
using Xunit;

namespace Enigma2Settings.Tests
{
    public class E2S_SetupTests
    {
        private static E2S_Setup Import(string folder, bool deleteOld, bool cancel = false)
        {
            E2S_Setup section = new E2S_Setup();
            section.txtFolder.Text = folder;
            section.chkDeleteChannels.Checked = deleteOld;
            section.chkDeleteGroups.Checked = deleteOld;
            // Runs btnImport_Click, which copies these controls into fields and starts the worker.
            section.btnImport.PerformClick();
            if (cancel)
            {
                // DoWork stops at its next per-service check; the test expects that to come before
                // the channel loop ends.
                section.btnCancel.PerformClick();
            }
            // state leaves Importing only in worker_RunWorkerCompleted; DoEvents lets queued
            // progress and completion handlers run on this thread meanwhile.
            while (section.state == Constants.ImportState.Importing)
            {
                Application.DoEvents();
            }
            return section;
        }

        /// <summary>
        /// Each group as "Name: channel, channel", channels ordered by map SortOrder, groups in
        /// creation order.
        /// </summary>
        private static string[] Groups<TGroup, TMap>() where TGroup : Group where TMap : GroupMapRow
        {
            List<Channel> channels = Row.ListAll<Channel>();
            return Row.ListAll<TGroup>().Select(group => group.GroupName + ": " + string.Join(", ", Row.ListAll<TMap>()
                .Where(map => map.IdGroup == group.Id).OrderBy(map => map.SortOrder)
                .Select(map => channels.Single(channel => channel.Id == map.IdChannel).DisplayName))).ToArray();
        }

        private static void AssertImported()
        {
            List<Channel> channels = Row.ListAll<Channel>();
            // Row keeps insertion order, so channels appear as InsertChannel first created them,
            // Sky Cinema HD once though two bouquets list it.
            Assert.Equal(new[] { "Sky News", "Sky Cinema HD", "Rai 1", "Radio One" }, channels.Select(channel => channel.DisplayName));
            Assert.Equal(new[] { false, false, false, true }, channels.Select(channel => channel.IsRadio));
            // Each channel has exactly one card map, to the stub card of its kind; Radio One's
            // satellite transponder maps it to DvbS.
            Assert.Equal(new[] { "Sky News: DvbS", "Sky Cinema HD: DvbS", "Rai 1: DvbT", "Radio One: DvbS" }, Row.ListAll<ChannelMap>().Select(map =>
                channels.Single(channel => channel.Id == map.IdChannel).DisplayName + ": " + Row.ListAll<Card>().Single(card => card.Id == map.IdCard).Type));
            Assert.Equal(new[] {
                "All Channels: Sky News, Sky Cinema HD, Rai 1, Radio One",
                "News: Sky News, Sky Cinema HD",
                "Movies: Sky Cinema HD, Rai 1"
            }, Groups<ChannelGroup, GroupMap>());
            Assert.Equal(new[] { "Music: Radio One" }, Groups<RadioChannelGroup, RadioGroupMap>());
        }

        [Fact]
        public void ImportsEachServiceOnceIntoChannelsTuningDetailsAndGroups()
        {
            E2S_Setup section = Import(ImporterTests.Settings, false);

            Assert.Equal(Constants.ImportState.Done, section.state);
            Assert.Equal(new[] {
                "PREPARING PROCESS... DONE", "LOADING ENIGMA2 DATA... DONE",
                "TV: 2 user bouquets, 5 services, 4 transponders", "RADIO: 1 user bouquets, 1 services, 1 transponders",
                "CREATING CHANNELS... DONE", "CREATING TV GROUPS... DONE", "CREATING RADIO GROUPS... DONE", "ALL DONE"
            }, section.lstOperations.Items.Cast<string>());
            AssertImported();
            // Index 1 is the second tuning detail created, Sky Cinema HD's, holding the converted
            // lamedb values.
            TuningDetail cinema = Row.ListAll<TuningDetail>()[1];
            Assert.Equal(new object[] { "Sky Cinema HD", "Sky", 3, 11914500, 27500, 2, 11700000, 1, 0x3f3, 0x2b66 }, new object[] {
                cinema.Name, cinema.Provider, cinema.ChannelType, cinema.Frequency, cinema.Symbolrate, cinema.Polarisation,
                cinema.SwitchingFrequency, cinema.NetworkId, cinema.TransportId, cinema.ServiceId });
            TuningDetail rai = Row.ListAll<TuningDetail>()[2];
            Assert.Equal(new[] { 4, 482000, 7 }, new[] { rai.ChannelType, rai.Frequency, rai.Bandwidth });

            List<Channel> old = Row.ListAll<Channel>();
            Import(ImporterTests.Settings, false);
            // Reimporting without deleting updates the same Channel objects instead of adding any,
            // and adds no card maps.
            Assert.Equal(old, Row.ListAll<Channel>());
            Assert.Equal(4, Row.ListAll<ChannelMap>().Count);

            // With both delete options every old channel goes, and the groups match again because
            // deleting groups also drops those the second import added.
            Import(ImporterTests.Settings, true);
            Assert.Empty(old.Intersect(Row.ListAll<Channel>()));
            AssertImported();
        }

        [Fact]
        public void AFolderWithoutBouquetsEndsInError()
        {
            // The test expects reading bouquets from a folder without them to fail, which the
            // completion handler turns into Error.
            E2S_Setup section = Import(AppDomain.CurrentDomain.BaseDirectory, false);

            Assert.Equal(Constants.ImportState.Error, section.state);
            Assert.Equal(Constants.LBL_OPERATION_ERROR, section.lstOperations.Items[section.lstOperations.Items.Count - 1]);
        }

        [Fact]
        public void CancelStopsTheImportBeforeTheGroups()
        {
            E2S_Setup section = Import(ImporterTests.Settings, false, true);

            Assert.Equal(Constants.ImportState.Cancel, section.state);
            Assert.Equal(Constants.LBL_OPERATION_CANCELLED, section.lstOperations.Items[section.lstOperations.Items.Count - 1]);
        }
    }
}
