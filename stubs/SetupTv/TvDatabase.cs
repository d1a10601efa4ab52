// Stands in for the TV server's database: rows kept in memory, each given its id when first
// persisted. It holds from the start what a new TV server database holds: the All Channels group
// (id 1) and one DVB-S, one DVB-T and one DVB-C card for the tuners the TV server found.
using System;
using System.Collections.Generic;
using System.Linq;
using TvLibrary.Channels;
using TvLibrary.Interfaces;

namespace TvDatabase
{
    public class Row
    {
        private static readonly List<Row> rows = new List<Row>();
        private static int lastId;

        static Row()
        {
            new ChannelGroup { GroupName = "All Channels" }.Persist();
            new Card { Type = CardType.DvbS }.Persist();
            new Card { Type = CardType.DvbT }.Persist();
            new Card { Type = CardType.DvbC }.Persist();
        }

        public int Id { get; private set; }

        public void Persist()
        {
            if (Id == 0)
            {
                Id = ++lastId;
                rows.Add(this);
            }
        }

        public void Delete()
        {
            rows.Remove(this);
        }

        public static List<T> ListAll<T>() where T : Row
        {
            return rows.OfType<T>().ToList();
        }
    }

    public class Channel : Row
    {
        public string DisplayName;
        public bool IsTv, IsRadio;
        public int SortOrder, TimesWatched;
        public DateTime TotalTimeWatched, LastGrabTime;
    }

    public class TuningDetail : Row
    {
        public int IdChannel, ChannelType, ChannelNumber, NetworkId, TransportId, ServiceId, PmtPid, CountryId;
        public int Frequency, Symbolrate, Polarisation, Bandwidth, SwitchingFrequency, SatIndex, MajorChannel, MinorChannel;
        public int VideoSource, AudioSource, TuningSource, Bitrate;
        public string Name, Provider, Url;
        public bool IsTv, IsRadio, FreeToAir, IsVCRSignal;
        public DisEqcType DiSEqC;
        public BandType Band;
    }

    /// <summary>
    /// A TV or radio channel group.
    /// </summary>
    public abstract class Group : Row
    {
        public string GroupName;
        public int SortOrder;
    }

    public class ChannelGroup : Group
    {
    }

    public class RadioChannelGroup : Group
    {
    }

    /// <summary>
    /// A channel's place in a TV or radio channel group.
    /// </summary>
    public abstract class GroupMapRow : Row
    {
        public int IdGroup, IdChannel, SortOrder;
    }

    public class GroupMap : GroupMapRow
    {
    }

    public class RadioGroupMap : GroupMapRow
    {
    }

    /// <summary>
    /// Maps a channel to a card that can tune it.
    /// </summary>
    public class ChannelMap : Row
    {
        public int IdChannel, IdCard;
    }

    public class Card : Row
    {
        public CardType Type;
    }
}
