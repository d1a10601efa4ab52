/*
 * Collects the shared values for the Enigma2 import. These are the log prefix and level, the
 * Enigma2 file names and line prefixes matched while parsing, default values for services and
 * transponders, and progress and debug labels. TranscodeChannelType is the only method, and it
 * turns a CardType into an int code. ImportState names five import states with fixed integer
 * values. Everything is a const or static, so no instance is ever needed.
 */
using System;
using TvLibrary.Interfaces;
using TvLibrary.Channels;
using System.Globalization;

namespace Enigma2Settings
{
    internal class Constants
    {
        public const string LOG_START = "[Enigma2Settings]: ";
        /// <summary>
        /// Log4E2Sets compares against this. At ERROR only its Error overloads write anything, and
        /// Info and Debug calls are dropped.
        /// </summary>
        public const TvLibrary.Log.LogLevel LOG_LEVEL = TvLibrary.Log.LogLevel.ERROR;

        /// <summary>
        /// Importer.loadDataFromLamedb joins this name to the settings folder to open the services
        /// database.
        /// </summary>
        public const string LAME_DB = "lamedb";
        public const string BOUQUETS = "bouquets";
        /// <summary>
        /// readBouquets cuts a user bouquet file name from each SERVICE line, starting where this
        /// text first appears and ending after the last TV_EXTENSION or RADIO_EXTENSION. The match
        /// is case-sensitive.
        /// </summary>
        public const string USERBOUQUET = "userbouquet";
        public const string TV_EXTENSION = ".tv";
        public const string RADIO_EXTENSION = ".radio";
        public const string SATELLITE_XML_FILE = "satellites.xml";

        public const string UNKNOWN = "UNKNOWN";

        /// <summary>
        /// Any bouquets.tv or bouquets.radio line that contains this text, anywhere and in this
        /// case, is taken as a reference to a user bouquet file.
        /// </summary>
        public const string SERVICE = "SERVICE";

        /// <summary>
        /// importUserBouquet removes this text from the first non-blank line of a user bouquet
        /// file, and the rest becomes the group name.
        /// </summary>
        public const string HASH_NAME = "#NAME";
        /// <summary>
        /// Only lines that start with the TV or radio prefix become services. Lines with the
        /// bookmark prefix or the DESCRIPTION prefix are passed over by importUserBouquet.
        /// </summary>
        public const string HASH_SERVICE_TV = "#SERVICE 1:0:1";
        public const string HASH_SERVICE_RADIO = "#SERVICE 1:0:2";
        public const string HASH_SERVICE_BOOKMARK = "#SERVICE 1:64:";
        public const string HASH_DESCRIPTION = "#DESCRIPTION";

        /// <summary>
        /// Each prefix is a tab, one letter and a space.
        /// </summary>
        public const string SATELLITE_LINES_START = "\ts ";
        public const string TERRESTRIAL_LINES_START = "\tt ";
        public const string CABLE_LINES_START = "\tc ";

        public const string PROVIDER_PREFIX= "p:";
        public const int FIELDS_NUMBER_DVBS = 8;

        public const string GROUP_ALL_CHANNEL_NAME="All Channels";
        public const int GROUP_ALL_CHANNEL_ID=1;

        public const CardType DVBT = CardType.DvbT;
        public const CardType DVBS = CardType.DvbS;
        public const CardType DVBC = CardType.DvbC;
        public const CardType DVB_UNKNOWN = CardType.Unknown;
        /// <summary>
        /// This is static rather than const because a DateTime cannot be const. The "d" pattern in
        /// the invariant culture reads MM/dd/yyyy, so the value is 1 January 1970. It is parsed
        /// once, when the class is first used.
        /// </summary>
        public static DateTime SERVICE_DEFAULT_DATETIME = DateTime.ParseExact("01/01/1970", "d", CultureInfo.InvariantCulture);

        /// <summary>
        /// The switch maps Analog to 0, Atsc to 1, DvbC to 2, DvbS to 3, DvbT to 4 and DvbIP to 7,
        /// so a DvbS input returns 3. Any other CardType, Unknown included, returns -1. The catch
        /// logs at tab padding 3 and then rethrows.
        /// </summary>
        public static int TranscodeChannelType(CardType channelType)
        {
            try
            {
                switch (channelType)
                {
                    case CardType.Analog:
                        return 0;
                    case CardType.Atsc:
                        return 1;
                    case CardType.DvbC:
                        return 2;
                    case CardType.DvbS:
                        return 3;
                    case CardType.DvbT:
                        return 4;
                    case CardType.DvbIP:
                        return 7;
                    default:
                        return -1;
                }
            }
            catch (Exception ex)
            {
                Log4E2Sets.Error(3, "Error during TranscodeChannelType on input: {0}, exception: {1}",
                 channelType, ex);
                throw ex;
            }
        }



        /// <summary>
        /// The explicit numbers keep each state's integer the same if the members are reordered, so
        /// values cast to or from int stay valid.
        /// </summary>
        public enum ImportState
        {
            Done = 0,
            Cancel = 1,
            Error = 2,
            Importing = 3,
            Initialized = 4
        }

        public const DisEqcType DISEQC_DEFAULT = DisEqcType.None;
        public const int BANDWIDTH_MHZ_6 = 6;
        public const int BANDWIDTH_MHZ_7 = 7;
        public const int BANDWIDTH_MHZ_8 = 8;

        public const int SERVICE_DEFAULT_SERVICE_NUMBER = 0;
        public const bool SERVICE_DEFAULT_FTA = false;
        /// <summary>
        /// SERVICE_DEFAULT_ values are fallbacks for service fields. The display name and provider
        /// name keep the exact spelling shown.
        /// </summary>
        public const string SERVICE_DEFAULT_DISPLAY_NAME = "Unkown Channel";
        public const string SERVICE_DEFAULT_PROVIDER_NAME = "Unknown Provider";
        public const int SERVICE_DEFAULT_TIMES_WATCHED = 0;
        public const bool SERVICE_DEFAULT_ISVCR_SIGNAL = false;
        public const string SERVICE_DEFAULT_URL = "";
        public const int SERVICE_DEFAULT_BITRATE = 0;
        public const int SERVICE_DEFAULT_VIDEO_SOURCE = 0;
        public const int SERVICE_DEFAULT_TUNING_SOURCE = 0;
        public const int SERVICE_DEFAULT_AUDIO_SOURCE = 0;
        public const string SERVICE_NOT_DEFINED = "SERVICE_NOT_DEFINED";
        /// <summary>
        /// This is the same -1 that TranscodeChannelType returns for an unmapped card type, but
        /// that method uses a literal and not this constant.
        /// </summary>
        public const int NO_NUMBER_RETURN = -1;
        public const int DEFAULT_SORT_ORDER = 9999;

        //TRANSPONDER
        public const int TRANSPONDER_DEFAULT_BANDWIDTH_MHZ = 8;
        public const int TRANSPONDER_DEFAULT_PMT_PID = 0;
        public const int TRANSPONDER_DEFAULT_COUNTRY_ID = 31;
        public const int TRANSPONDER_DEFAULT_MAJOR_CHANNEL = -1;
        public const int TRANSPONDER_DEFAULT_MINOR_CHANNEL = -1;
        public const int TRANSPONDER_DEFAULT_SAT_INDEX = -1;
        /// <summary>
        /// DVB-T settings carry this fixed string as their modulation text.
        /// </summary>
        public const string TRANSPONDER_DVBT_DOGSETTINGS_MODULATION = "Ter";
        public const BandType TRANSPONDER_DEFAULT_BAND_TYPE = BandType.Universal;




        /// <summary>
        /// There is one switching frequency per band type, and OTHERS is 0 rather than a frequency.
        /// </summary>
        public const int TRANSPONDER_SWITCHING_FREQUENCY_BAND_TYPE_UNIVERSAL = 11700000;
        public const int TRANSPONDER_SWITCHING_FREQUENCY_BAND_TYPE_NACUSTOM1 = 12700000;
        public const int TRANSPONDER_SWITCHING_FREQUENCY_BAND_TYPE_NACUSTOM2 = 12200000;
        public const int TRANSPONDER_SWITCHING_FREQUENCY_BAND_TYPE_OTHERS = 0;

        
//debug section segments
        public const string LBL_OPERATION_PREPARING = "PREPARING PROCESS... ";
        /// <summary>
        /// The LBL_OPERATION_ labels have a trailing space so that DONE can follow on the same
        /// line.
        /// </summary>
        public const string LBL_OPERATION_VERIFY_DELETE_OLD_CHANNELS = "DELETE OLD CHANNELS... ";
        public const string LBL_OPERATION_VERIFY_DELETE_OLD_CHANNEL_GROUPS = "DELETE OLD CHANNEL GROUPS... ";
        public const string LBL_OPERATION_LOADING_ENIGMA2_DATA = "LOADING ENIGMA2 DATA... ";
        public const string LBL_OPERATION_CREATING_CHANNELS = "CREATING CHANNELS... ";
        public const string LBL_OPERATION_CREATING_TV_GROUPS = "CREATING TV GROUPS... ";
        public const string LBL_OPERATION_CREATING_RADIO_GROUPS = "CREATING RADIO GROUPS... ";
        public const string LBL_OPERATION_SUBPROCESS_DONE = "DONE";
        public const string LBL_OPERATION_ENDING = "ALL DONE";
        public const string LBL_OPERATION_ERROR = "ERROR OCCURED !!!";
        public const string LBL_OPERATION_CANCELLED = "OPERATION CANCELLED BY THE USER";

        /// <summary>
        /// Labels that name the current import step in debug output.
        /// </summary>
        public const string DEBUG_SECTION_START = "START POINT";
        public const string DEBUG_SECTION_DOIMPORT_REGION_A = "VERIFY AND OPTIONALLY DELETE CHANNELS IN DATABASE";
        public const string DEBUG_SECTION_DOIMPORT_REGION_B = "LOADING DATA TO IMPORT FROM ENIGMA2 SETTING'S FILES EXTRACTED";
        public const string DEBUG_SECTION_DOIMPORT_REGION_C = "CREATING CHANNELS AND MAPPING THEM TO ALL_CHANNELS GROUP, AND TUNING DETAILS";
        public const string DEBUG_SECTION_DOIMPORT_REGION_D = "CREATING NEW TV CHANNEL GROUPS AND MAPPINGS";
        public const string DEBUG_SECTION_DOIMPORT_REGION_E = "CREATING NEW RADIO CHANNEL GROUPS AND MAPPINGS";
        public const string DEBUG_SECTION_DELETE_CHANNELS = "DELETING CHANNELS SECTION";
        public const string DEBUG_SECTION_DELETE_CHANNELS_ERROR = "DELETING CHANNELS SECTION - ERROR";
        public const string DEBUG_SECTION_DELETE_CHANNELS_DELETE_CHANNELS_SECTION = "DELETING CHANNELS SECTION - DELETE CHANNELS SECTION";
        public const string DEBUG_SECTION_DELETE_CHANNELS_DELETE_GROUPS_SECTION = "DELETING CHANNELS SECTION - DELETE GROUPS SECTION";
        public const string DEBUG_SECTION_DELETE_CHANNELS_REFERRING_CHANNELS_SECTION = "DELETING REFERRING CHANNELS SECTION";
        public const string DEBUG_SECTION_INSERT_CHANNEL = "INSERT CHANNEL SECTION";
        public const string DEBUG_SECTION_INSERT_CHANNEL_INSERT_UPDATE= "INSERT CHANNEL - INSERT UPDATE CAHNNEL";
        public const string DEBUG_SECTION_INSERT_CHANNEL_INSERT_IN_GROUP= "INSERT CHANNEL - INSERT CAHNNEL IN GROUP";
        public const string DEBUG_SECTION_INSERT_CHANNEL_MAP_TO_CARD= "INSERT CHANNEL - MAPPING CHANNEL TO CARD";
        public const string DEBUG_SECTION_INSERT_CHANNEL_PREPARE_TUNING_DETAILS = "INSERT CHANNEL - PREPARING TUNING DETAILS";
        public const string DEBUG_SECTION_INSERT_CHANNEL_INSERT_UPDATE_TUNING_DETAILS = "INSERT CHANNEL - INSERTION/UPDATE TUNING DETAIL";
        /// <summary>
        /// readBouquets, importUserBouquet and loadDataFromLamedb each assign one of these three
        /// labels to their DEBUG_SECTION_IN parameter.
        /// </summary>
        public const string DEBUG_SECTION_READ_BOUQUETS = "READ BOUQUETS FROM FILES";
        public const string DEBUG_SECTION_IMPORT_USER_BOUQUETS = "IMPORT USER BOUQUETS FILES";
        public const string DEBUG_SECTION_LOAD_DATA_FROM_LAMEDB = "LOAD DATA FROM LAMEDB FILE";

    }
}
