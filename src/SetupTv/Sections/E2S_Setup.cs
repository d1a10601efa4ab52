/*
 * Imports an Enigma2 settings folder into the TV server database on a BackgroundWorker. The Import
 * button copies the folder path and the delete options into fields and starts the worker. DoWork
 * optionally deletes old channels and groups, reads the TV and radio bouquets, inserts or updates
 * one channel per service, then builds one group per user bouquet. Progress goes through
 * ReportProgress to worker_ProgressChanged, which adds or completes lines of lstOperations. The
 * completion handler turns the outcome into the state field and a final line, logging
 * debugSection, which DoWork and InsertChannel keep set to the step under way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Enigma2Settings;
using TvDatabase;
using TvLibrary.Channels;
using TvLibrary.Interfaces;

namespace SetupTv.Sections
{
    /// <summary>
    /// The setup section that imports the Enigma2 settings of a folder into the TV server's
    /// channels, tuning details and channel groups. The import runs on a BackgroundWorker.
    /// </summary>
    public partial class E2S_Setup : SectionSettings
    {
        /// <summary>
        /// Importing from the click until worker_RunWorkerCompleted sets Error, Cancel or Done;
        /// internal so the tests can poll it.
        /// </summary>
        internal Constants.ImportState state = Constants.ImportState.Initialized;
        /// <summary>
        /// Names the step reached last, so an error logged at completion tells where the import
        /// stopped; it is written on the worker thread.
        /// </summary>
        private string debugSection = Constants.DEBUG_SECTION_START;
        /// <summary>
        /// Copies of the form's inputs taken at click time, so DoWork reads these fields and never
        /// the controls.
        /// </summary>
        private string folder;
        private bool deleteChannels;
        private bool deleteGroups;

        public E2S_Setup()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                txtFolder.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            // A click during an import is ignored, since RunWorkerAsync throws while the worker is
            // busy.
            if (worker.IsBusy)
            {
                return;
            }
            folder = txtFolder.Text;
            deleteChannels = chkDeleteChannels.Checked;
            deleteGroups = chkDeleteGroups.Checked;
            // Clears the previous run's lines before the new run reports any.
            lstOperations.Items.Clear();
            state = Constants.ImportState.Importing;
            worker.RunWorkerAsync();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only requests a stop; DoWork notices it at its next check, which comes before each
            // service insert, so the delete and load steps still finish.
            worker.CancelAsync();
        }

        /// <summary>
        /// Shows the text of a step on a new line of the list; Done adds DONE to that line.
        /// </summary>
        private void Show(string text)
        {
            // Percentage 0 means start a new line; it carries no progress amount.
            worker.ReportProgress(0, text);
        }

        private void Done()
        {
            // Percentage 1 marks text to append to the last line, so each Done must follow a Show.
            worker.ReportProgress(1, Constants.LBL_OPERATION_SUBPROCESS_DONE);
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0)
            {
                lstOperations.Items.Add(e.UserState);
            }
            else
            {
                // Appends to the newest line; with an empty list last would be -1, which is why
                // DoWork always calls Show before Done.
                int last = lstOperations.Items.Count - 1;
                lstOperations.Items[last] = (string)lstOperations.Items[last] + e.UserState;
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Show(Constants.LBL_OPERATION_PREPARING);
            Done();

            debugSection = Constants.DEBUG_SECTION_DOIMPORT_REGION_A;
            // Rows that refer to channels (tuning details, card maps and every TV and radio group
            // map, All Channels' included) are deleted before the channels themselves.
            if (deleteChannels)
            {
                Show(Constants.LBL_OPERATION_VERIFY_DELETE_OLD_CHANNELS);
                debugSection = Constants.DEBUG_SECTION_DELETE_CHANNELS_REFERRING_CHANNELS_SECTION;
                DeleteAll<TuningDetail>();
                DeleteAll<ChannelMap>();
                // ListAll<GroupMapRow> returns GroupMap and RadioGroupMap rows alike, as both
                // derive from it.
                DeleteAll<GroupMapRow>();
                debugSection = Constants.DEBUG_SECTION_DELETE_CHANNELS_DELETE_CHANNELS_SECTION;
                DeleteAll<Channel>();
                Done();
            }
            if (deleteGroups)
            {
                Show(Constants.LBL_OPERATION_VERIFY_DELETE_OLD_CHANNEL_GROUPS);
                debugSection = Constants.DEBUG_SECTION_DELETE_CHANNELS_DELETE_GROUPS_SECTION;
                DeleteGroups<ChannelGroup, GroupMap>();
                DeleteGroups<RadioChannelGroup, RadioGroupMap>();
                Done();
            }

            debugSection = Constants.DEBUG_SECTION_DOIMPORT_REGION_B;
            Show(Constants.LBL_OPERATION_LOADING_ENIGMA2_DATA);
            // Both bouquet sets are read before any channel is created, so a failing read leaves
            // the database as the delete steps left it.
            Bouquet tv = Importer.readBouquets(folder, true, debugSection);
            Bouquet radio = Importer.readBouquets(folder, false, debugSection);
            Done();
            // Count lines come from Show alone, so each stays a line of its own without DONE.
            ShowCounts("TV", tv);
            ShowCounts("RADIO", radio);

            debugSection = Constants.DEBUG_SECTION_DOIMPORT_REGION_C;
            Show(Constants.LBL_OPERATION_CREATING_CHANNELS);
            Dictionary<string, Channel> channels = new Dictionary<string, Channel>();
            // A service listed in several user bouquets is inserted once per listing; later calls
            // find its tuning detail and update the same channel, so the dictionary keeps one
            // Channel per key line. In the test, 5 TV listings give 3 TV channels.
            foreach (Bouquet bouquet in new Bouquet[] { tv, radio })
            {
                foreach (int key in bouquet.GetUserBouquetKeys())
                {
                    foreach (string[] service in bouquet.GetUserBouquet(key).GetServices())
                    {
                        // The only cancellation check: returning with e.Cancel set makes the
                        // completion handler see Cancelled; channels inserted so far stay, and no
                        // groups are built.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        channels[service[0]] = InsertChannel(service, bouquet == tv);
                    }
                }
            }
            Done();

            debugSection = Constants.DEBUG_SECTION_DOIMPORT_REGION_D;
            Show(Constants.LBL_OPERATION_CREATING_TV_GROUPS);
            // Runs only after every listed service has a channel, since CreateGroups looks each
            // one up by its key line.
            CreateGroups<ChannelGroup, GroupMap>(tv, channels);
            Done();

            debugSection = Constants.DEBUG_SECTION_DOIMPORT_REGION_E;
            Show(Constants.LBL_OPERATION_CREATING_RADIO_GROUPS);
            CreateGroups<RadioChannelGroup, RadioGroupMap>(radio, channels);
            Done();
        }

        private void ShowCounts(string kind, Bouquet bouquet)
        {
            Show(string.Format("{0}: {1} user bouquets, {2} services, {3} transponders", kind,
                bouquet.AllUserBouquetsNumber(), bouquet.AllServicesNumber(), bouquet.AllTranspondersNumber()));
        }

        private static void DeleteAll<T>() where T : Row
        {
            // Row.ListAll returns a new list (ToList), so deleting rows inside the loop does not
            // disturb it.
            foreach (T row in Row.ListAll<T>())
            {
                row.Delete();
            }
        }

        /// <summary>
        /// Deletes every group but All Channels, with its maps.
        /// </summary>
        private static void DeleteGroups<TGroup, TMap>() where TGroup : Group where TMap : GroupMapRow
        {
            foreach (TGroup group in Row.ListAll<TGroup>().Where(g => g.GroupName != Constants.GROUP_ALL_CHANNEL_NAME))
            {
                foreach (TMap map in Row.ListAll<TMap>().Where(m => m.IdGroup == group.Id))
                {
                    map.Delete();
                }
                group.Delete();
            }
        }

        /// <summary>
        /// Inserts the channel of a service with its tuning detail, its map to All Channels and its
        /// maps to the cards of its type; a service that already has a tuning detail with the same
        /// network, transport and service id updates that channel instead.
        /// </summary>
        /// <param name="service">The service's key, name and provider lines and its transponder's data line, from lamedb.</param>
        private Channel InsertChannel(string[] service, bool isTv)
        {
            debugSection = Constants.DEBUG_SECTION_INSERT_CHANNEL;
            // service[0] is the lamedb key "sid:namespace:tsid:onid:…" in hex; the test's Sky
            // Cinema HD yields service id 0x2b66, transport id 0x3f3 and network id 1.
            string[] ids = service[0].Split(':');
            int serviceId = Convert.ToInt32(ids[0], 16);
            int transportId = Convert.ToInt32(ids[2], 16);
            int networkId = Convert.ToInt32(ids[3], 16);
            // With no matching detail, the new one has IdChannel 0, which no persisted channel has
            // because Row.Persist numbers from 1, so a new Channel is created too.
            TuningDetail detail = Row.ListAll<TuningDetail>().Find(d => d.NetworkId == networkId && d.TransportId == transportId && d.ServiceId == serviceId) ?? new TuningDetail();
            Channel channel = Row.ListAll<Channel>().Find(c => c.Id == detail.IdChannel) ?? new Channel();
            // Must be read before Persist, which gives a new channel its id.
            bool isNew = channel.Id == 0;

            debugSection = Constants.DEBUG_SECTION_INSERT_CHANNEL_INSERT_UPDATE;
            channel.DisplayName = service[1];
            channel.IsTv = isTv;
            channel.IsRadio = !isTv;
            channel.SortOrder = Constants.DEFAULT_SORT_ORDER;
            channel.TimesWatched = Constants.SERVICE_DEFAULT_TIMES_WATCHED;
            channel.TotalTimeWatched = Constants.SERVICE_DEFAULT_DATETIME;
            channel.LastGrabTime = Constants.SERVICE_DEFAULT_DATETIME;
            // Persisted before the tuning detail so that channel.Id is set when detail.IdChannel
            // takes it.
            channel.Persist();

            debugSection = Constants.DEBUG_SECTION_INSERT_CHANNEL_PREPARE_TUNING_DETAILS;
            string transponder = service[3];
            // "\ts 11538000:22000000:0:2:192:2:0" gives "s", the frequency, then the other fields.
            string[] data = transponder.Trim().Split(' ', ':');
            CardType type = Constants.DVB_UNKNOWN;
            // data[1] is the frequency for every kind; a line of unknown kind keeps it as read,
            // with type DVB_UNKNOWN and the default bandwidth.
            detail.Frequency = int.Parse(data[1]);
            detail.Bandwidth = Constants.TRANSPONDER_DEFAULT_BANDWIDTH_MHZ;
            if (transponder.StartsWith(Constants.SATELLITE_LINES_START))
            {
                type = Constants.DVBS;
                // Symbol rate 27500000 becomes 27500, and polarisation 1 becomes 2, as the test's
                // Sky Cinema HD shows.
                detail.Symbolrate = int.Parse(data[2]) / 1000;
                detail.Polarisation = int.Parse(data[3]) + 1;
            }
            else if (transponder.StartsWith(Constants.TERRESTRIAL_LINES_START))
            {
                type = Constants.DVBT;
                // 482000000 becomes 482000; bandwidth code 0, 1 or 2 picks 8, 7 or 6 MHz, and any
                // other code the default.
                detail.Frequency /= 1000;
                detail.Bandwidth = data[2] == "0" ? Constants.BANDWIDTH_MHZ_8 : data[2] == "1" ? Constants.BANDWIDTH_MHZ_7
                    : data[2] == "2" ? Constants.BANDWIDTH_MHZ_6 : Constants.TRANSPONDER_DEFAULT_BANDWIDTH_MHZ;
            }
            else if (transponder.StartsWith(Constants.CABLE_LINES_START))
            {
                type = Constants.DVBC;
                detail.Symbolrate = int.Parse(data[2]) / 1000;
            }
            // The first comma-separated field starting with PROVIDER_PREFIX, without the prefix;
            // with no such field the default provider name is used.
            string provider = service[2].Split(',').FirstOrDefault(field => field.StartsWith(Constants.PROVIDER_PREFIX));
            detail.Provider = provider == null ? Constants.SERVICE_DEFAULT_PROVIDER_NAME : provider.Substring(Constants.PROVIDER_PREFIX.Length);
            detail.IdChannel = channel.Id;
            detail.Name = service[1];
            // In the test this gives 3 for DVB-S and 4 for DVB-T.
            detail.ChannelType = Constants.TranscodeChannelType(type);
            detail.NetworkId = networkId;
            detail.TransportId = transportId;
            detail.ServiceId = serviceId;
            detail.IsTv = isTv;
            detail.IsRadio = !isTv;
            detail.ChannelNumber = Constants.SERVICE_DEFAULT_SERVICE_NUMBER;
            detail.FreeToAir = Constants.SERVICE_DEFAULT_FTA;
            detail.IsVCRSignal = Constants.SERVICE_DEFAULT_ISVCR_SIGNAL;
            detail.Url = Constants.SERVICE_DEFAULT_URL;
            detail.Bitrate = Constants.SERVICE_DEFAULT_BITRATE;
            detail.VideoSource = Constants.SERVICE_DEFAULT_VIDEO_SOURCE;
            detail.AudioSource = Constants.SERVICE_DEFAULT_AUDIO_SOURCE;
            detail.TuningSource = Constants.SERVICE_DEFAULT_TUNING_SOURCE;
            detail.PmtPid = Constants.TRANSPONDER_DEFAULT_PMT_PID;
            detail.CountryId = Constants.TRANSPONDER_DEFAULT_COUNTRY_ID;
            detail.MajorChannel = Constants.TRANSPONDER_DEFAULT_MAJOR_CHANNEL;
            detail.MinorChannel = Constants.TRANSPONDER_DEFAULT_MINOR_CHANNEL;
            detail.SatIndex = Constants.TRANSPONDER_DEFAULT_SAT_INDEX;
            detail.DiSEqC = Constants.DISEQC_DEFAULT;
            detail.Band = Constants.TRANSPONDER_DEFAULT_BAND_TYPE;
            // Always computed from the default band, so every detail gets the same switching
            // frequency.
            detail.SwitchingFrequency = SwitchingFrequency(Constants.TRANSPONDER_DEFAULT_BAND_TYPE);

            debugSection = Constants.DEBUG_SECTION_INSERT_CHANNEL_INSERT_UPDATE_TUNING_DETAILS;
            // A found detail keeps its id, so Persist adds no second row for it.
            detail.Persist();
            // Only a new channel gets maps; an updated one keeps its old ones, so a reimport adds
            // no duplicate card maps.
            if (isNew)
            {
                debugSection = Constants.DEBUG_SECTION_INSERT_CHANNEL_INSERT_IN_GROUP;
                // Every new channel, TV or radio, joins the group with the fixed All Channels id.
                new GroupMap { IdGroup = Constants.GROUP_ALL_CHANNEL_ID, IdChannel = channel.Id }.Persist();
                debugSection = Constants.DEBUG_SECTION_INSERT_CHANNEL_MAP_TO_CARD;
                // One map per card whose type equals the transponder's kind.
                foreach (Card card in Row.ListAll<Card>().Where(c => c.Type == type))
                {
                    new ChannelMap { IdChannel = channel.Id, IdCard = card.Id }.Persist();
                }
            }
            return channel;
        }

        private static int SwitchingFrequency(BandType band)
        {
            // Universal, NaCustom1 and NaCustom2 get their own constants; any other value gets the
            // OTHERS one.
            switch (band)
            {
                case BandType.Universal:
                    return Constants.TRANSPONDER_SWITCHING_FREQUENCY_BAND_TYPE_UNIVERSAL;
                case BandType.NaCustom1:
                    return Constants.TRANSPONDER_SWITCHING_FREQUENCY_BAND_TYPE_NACUSTOM1;
                case BandType.NaCustom2:
                    return Constants.TRANSPONDER_SWITCHING_FREQUENCY_BAND_TYPE_NACUSTOM2;
                default:
                    return Constants.TRANSPONDER_SWITCHING_FREQUENCY_BAND_TYPE_OTHERS;
            }
        }

        /// <summary>
        /// Creates a group for each user bouquet, named by its #NAME, that holds its channels in
        /// bouquet order.
        /// </summary>
        private static void CreateGroups<TGroup, TMap>(Bouquet bouquet, Dictionary<string, Channel> channels)
            where TGroup : Group, new()
            where TMap : GroupMapRow, new()
        {
            foreach (int key in bouquet.GetUserBouquetKeys())
            {
                UserBouquet userBouquet = bouquet.GetUserBouquet(key);
                // A new group is added on every run; its SortOrder is the user bouquet's key.
                TGroup group = new TGroup { GroupName = userBouquet.GetGroupName(), SortOrder = key };
                group.Persist();
                int sortOrder = 0;
                foreach (string[] service in userBouquet.GetServices())
                {
                    // channels holds every key GetServices returns here, as DoWork inserted from
                    // the same lists; map order counts from 0 in bouquet order.
                    new TMap { IdGroup = group.Id, IdChannel = channels[service[0]].Id, SortOrder = sortOrder++ }.Persist();
                }
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is checked first; the log names debugSection, the last step reached, with the
            // exception.
            if (e.Error != null)
            {
                Log4E2Sets.Error("Error during the import in section {0}: {1}", debugSection, e.Error);
                state = Constants.ImportState.Error;
                lstOperations.Items.Add(Constants.LBL_OPERATION_ERROR);
            }
            else if (e.Cancelled)
            {
                state = Constants.ImportState.Cancel;
                lstOperations.Items.Add(Constants.LBL_OPERATION_CANCELLED);
            }
            else
            {
                state = Constants.ImportState.Done;
                lstOperations.Items.Add(Constants.LBL_OPERATION_ENDING);
            }
        }
    }
}
