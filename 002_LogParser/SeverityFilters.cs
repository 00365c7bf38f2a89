/*
 * Keeps the ordered list of SeverityFilter objects and ensures it is not empty: fifteen built-in
 * defaults are added when the list is constructed, replaced with an empty or null list, or read
 * from XML without entries. Lookups go either by enum type or by enabled, case-insensitive text.
 * GetColor builds a cache from uppercase text to packed ARGB value the first time it is called,
 * and the cache is dropped when the list is replaced, read or written. Edits made through
 * SeverityFilterList or a filter's ChartColor are not seen by GetColor until one of those calls
 * clears the cache.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Xml;
using NLog;

namespace Bellavex.LogParser
{
  public class SeverityFilters
  {
    #region Fields


    private static Logger _logger = LogManager.GetCurrentClassLogger();

    const string NodeSeverityFilters = "SeverityFilters";

    /// <summary>
    /// All default colors are opaque, and Blank, Unknown and Unknown2 share White.
    /// </summary>
    static Color DarkGray = Color.FromArgb(0xFF, 0xA9, 0xA9, 0xA9);
    static Color LightGray = Color.FromArgb(0xFF, 0xD3, 0xD3, 0xD3);
    static Color Red = Color.FromArgb(0xFF, 0xFF, 00, 00);
    static Color Orange = Color.FromArgb(0xFF, 0xFF, 0xA5, 0x00);
    static Color Yellow = Color.FromArgb(0xFF, 0xFF, 0xFF, 0x00);
    static Color LightYellow = Color.FromArgb(0xFF, 0xFF, 0xFF, 0xA0);

    static Color Blue = Color.FromArgb(0xFF, 0x00, 0x00, 0xFF);
    static Color LightBlue = Color.FromArgb(0xFF, 0xAD, 0xD8, 0xE6);
    static Color Green = Color.FromArgb(0xFF, 0x00, 0x80, 0x00);
    static Color LightGreen = Color.FromArgb(0xFF, 0x90, 0xEE, 0x90);
    static Color GreenYellow = Color.FromArgb(0xFF, 0xAD, 0xFF, 0x2F);
    static Color LightSeaGreen = Color.FromArgb(0xFF, 0x20, 0xB2, 0xAA);
    static Color White = Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF);

    /// <summary>
    /// Null means the text-to-color cache must be rebuilt on the next GetColor call.
    /// </summary>
    private Dictionary<string, long> _colors;
    private List<SeverityFilter> _severityFilters = new List<SeverityFilter>();

    #endregion

    #region constructor

    public SeverityFilters()
    {
      AddDefaultsIfListIsEmpty();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<SeverityFilter> SeverityFilterList { get { return _severityFilters; } }

    #endregion

    #region Public methods

    // Sets a new list of severity filters.
    public void SetSeverityFilters(List<SeverityFilter> list)
    {
      // Keeps the caller's list itself, so when that list is empty the defaults are added into it.
      _severityFilters = list != null ? list : new List<SeverityFilter>();
      _colors = null;
      AddDefaultsIfListIsEmpty();
    }

    // Gets the severity filter matching the filter type.
    public SeverityFilter GetSeverityFilter(SeverityFilter.SeverityTypes type)
    {
      // Returns the first filter of the type whether or not it is enabled, or null if none
      // matches.
      SeverityFilter filter = null;
      foreach (var f in _severityFilters)
      {
        if (f.SeverityType == type)
        {
          filter = f;
          break;
        }
      }
      return filter;
    }

    // Gets the severity filter having the severity text (e.g. "ERROR", "WARN") 
    // that matches filterText and is enabled.
    public SeverityFilter GetSeverityFilter(string filterText)
    {
      // filterText must not be null. Disabled filters are skipped, so with the defaults "FATAL2"
      // finds nothing, and the disabled Blank filter means empty or blank input also returns null.
      filterText = filterText.Trim();
      SeverityFilter filter = null;
      foreach (var f in _severityFilters)
      {
        if (f.Enabled && string.Compare(filterText, f.Text, true) == 0)
        {
          filter = f;
          break;
        }
      }
      return filter;
    }

    public long GetColor(string severityName)
    {
      long color;

      if (_colors == null)
      {
        _colors = new Dictionary<string, long>();
        // Disabled filters are included, filters with empty text are skipped, and for duplicate
        // text the first filter in the list wins.
        foreach(var filter in _severityFilters)
        {
          if (!string.IsNullOrEmpty(filter.Text) && !_colors.ContainsKey(filter.Text.ToUpper()))
          {
            _colors.Add(filter.Text.ToUpper(), filter.ChartColorUInt);
          }
        }
      }
      
      // An unknown name returns 0, which is transparent black; with the defaults, "warn" returns
      // 0xFFFFFF00.
      if (!_colors.TryGetValue(severityName.ToUpper(), out color))
      {
        return 0;  //Colors.Transparent
      }
      return color;
    }

    private void AddDefaultsIfListIsEmpty()
    {
      // Only an empty list gets defaults; the enabled defaults are Fatal, Error, both warning
      // texts ("WARN" and "WARNING"), Info, Debug and Trace.
      if (_severityFilters.Count == 0)
      {
        _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Fatal, true, "FATAL", DarkGray));
        _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Fatal2, false, "FATAL2", LightGray));
        _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Error, true, "ERROR", Red));
        _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Error2, false, "ERROR2", Orange));
        _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Warning, true, "WARN", Yellow));
        _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Warning2, true, "WARNING", LightYellow));
        _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Info, true, "INFO", Blue));
        _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Info2, false, "INFO2", LightBlue));
        _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Debug, true, "DEBUG", Green));
        _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Debug2, false, "DEBUG2", LightGreen));
        _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Trace, true, "TRACE", GreenYellow));
        _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Trace2, false, "TRACE2", LightSeaGreen));
        _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Blank, false, "", White));
        _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Unknown, false, "UNKNOWN", White));
        _severityFilters.Add(new SeverityFilter(SeverityFilter.SeverityTypes.Unknown2, false, "UNKNOWN2", White));
      }
    }

    #endregion

    #region Overrides

    protected bool Equals(SeverityFilters other)
    {
      var same = true;

      // Lists of different lengths are never equal; after that, order is ignored.
      if (other.SeverityFilterList.Count != SeverityFilterList.Count)
        return false;

      for (var i = 0; i < other.SeverityFilterList.Count; ++i)
      {
        SeverityFilter thisSevFilter = null;
        var otherSevFilter = other.SeverityFilterList[i];

        foreach (var f in SeverityFilterList)
        {
          // Each of the other list's filters is paired with the first filter here whose text
          // matches without regard to case, and the pair must then be fully equal, which compares
          // text exactly.
          if (string.Compare(otherSevFilter.Text, f.Text, true) == 0)
          {
            thisSevFilter = f;
            break;
          }
        }

        if ((thisSevFilter == null) || !thisSevFilter.Equals(otherSevFilter))
        {
          same = false;
          break;
        }
      }
      return same;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
        return false;
      if (ReferenceEquals(this, obj))
        return true;
      if (obj.GetType() != GetType())
        return false;
      return Equals((SeverityFilters) obj);
    }

    public override int GetHashCode()
    {
      var hash = 0;
      // A sum does not depend on order, which matches the order-insensitive Equals; overflow
      // simply wraps.
      foreach (var filter in _severityFilters)
        hash += filter.GetHashCode();

      return hash;
    }
    #endregion

    #region operators

    public static bool operator ==(SeverityFilters left, SeverityFilters right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(SeverityFilters left, SeverityFilters right)
    {
      return !(left == right);
    }
    #endregion

    #region Serialization
    public void XmlRead(XmlNode parentNode)
    {
      try
      {
        XmlNode severityFiltersNode = null;
        // Clears the list first, so a missing SeverityFilters node leaves only the defaults added
        // at the end.
        _severityFilters.Clear();
        _colors = null;
        if ((severityFiltersNode = parentNode.SelectSingleNode(NodeSeverityFilters)) != null)
        {
          // Every child node becomes a filter whatever its element name; a filter is added before
          // it reads itself, and SeverityFilter.XmlRead logs its own errors, so a malformed entry
          // stays in the list with the values it managed to read.
          foreach (XmlNode node in severityFiltersNode)
          {
            var filter = new SeverityFilter();
            _severityFilters.Add(filter);
            filter.XmlRead(node);
          }
        }
      }
      catch (Exception ex)
      {
        _logger.Error("Error occurred processing config file: " + ex);
      }
      // Runs even after a logged failure, so the list is never left empty.
      AddDefaultsIfListIsEmpty();
      return;
    }


    public void XmlWrite(XmlTextWriter textWriter)
    {
      try
      {
        textWriter.WriteStartElement(NodeSeverityFilters);
        foreach (var filter in _severityFilters)
        {
          filter.XmlWrite(textWriter);
        }
        textWriter.WriteEndElement();
      }
      catch (Exception ex)
      {
        _logger.Error("Error occurred saving config file: " + ex);
      }
      finally
      {
        // Clearing the cache here means the next GetColor call reflects any edits made before
        // saving.
        _colors = null;
      }
      return;
    }
    #endregion
  }
}
