/*
 * Describes one severity level: its enum type, whether it is enabled, the text that
 * SeverityFilters lookups compare without regard to case, and a WPF color used for charts. It
 * provides equality over all four values, a packed ARGB integer form of the color, a bitmap icon
 * chosen by type from the assembly's resources, and persistence as one XML element with a child
 * node per value. XmlRead resets the color to clear before reading, and XmlWrite omits the color
 * node when the color is clear, so a clear color survives a round trip.
 */
using System;
using System.Windows.Media;
using System.Xml;
using NLog;

namespace Bellavex.LogParser
{
  public class SeverityFilter
  {
    #region Fields

    private static Logger _logger = LogManager.GetCurrentClassLogger();

    public const string NodeSeverityFilter = "SeverityFilter";
    private const string NodeType = "Type";
    private const string NodeEnabled = "Enabled";
    private const string NodeText = "Text";
    private const string NodeChartColor = "ChartColor";

    /// <summary>
    /// Saved files store the integer value of these members, so reordering or inserting members
    /// changes what existing files mean.
    /// </summary>
    public enum SeverityTypes
    {
      Fatal,
      Fatal2,
      Error,
      Error2,
      Warning,
      Warning2,
      Info,
      Info2,
      Debug,
      Debug2,
      Trace,
      Trace2,
      Blank,
      Unknown,
      Unknown2
    };

    #endregion

    #region Constructor

    /// <summary>
    /// Defaults: Fatal, enabled, empty text, and fully transparent black, which counts as clear.
    /// </summary>
    public SeverityFilter()
    {
      SeverityType = SeverityTypes.Fatal;
      Enabled = true;
      Text = string.Empty;
      ChartColor = Color.FromArgb(0, 0, 0, 0);
    }

    public SeverityFilter(SeverityTypes type, bool enabled, string text, Color color) : this()
    {
      SeverityType = type;
      Enabled = enabled;
      Text = text;
      ChartColor = color;
    }

    public SeverityFilter(SeverityTypes type, bool enabled, string text, byte A, byte R, byte G, byte B) : this()
    {
      SeverityType = type;
      Enabled = enabled;
      Text = text;
      ChartColor = Color.FromArgb(A, R, G, B);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Type, Enabled and Text change only through the constructors or XmlRead; ChartColor is the
    /// only public setter.
    /// </summary>
    public SeverityTypes SeverityType { get; private set; }

    public bool Enabled { get; private set; }

    public string Text { get; private set; }

    public Color ChartColor { get; set; }

    public int ChartColorA { get { return ChartColor.A; } }

    public int ChartColorR { get { return ChartColor.R; } }

    public int ChartColorG { get { return ChartColor.G; } }

    public int ChartColorB { get { return ChartColor.B; } }

    /// <summary>
    /// Packs the color as 0xAARRGGBB, so red (FF, FF, 00, 00) gives 0xFFFF0000; with A of 0x80 or
    /// more the int sum goes negative, and the cast to uint in the default unchecked context
    /// restores the same bits.
    /// </summary>
    public uint ChartColorUInt { get { return (uint) ((ChartColor.A << 24) + (ChartColor.R << 16) + (ChartColor.G << 8) + ChartColor.B); } }

    #endregion

    #region Public methods

    /// <summary>
    /// Only transparent black counts as clear; a transparent color with non-zero RGB does not.
    /// </summary>
    public bool IsColorClear()
    {
      return ((ChartColor.A == 0) && (ChartColor.R == 0) && (ChartColor.G == 0) && (ChartColor.B == 0));
    }

    public System.Drawing.Bitmap GetFilterBitmap()
    {
      System.Drawing.Bitmap image = null;
      switch (SeverityType)
      {
        case SeverityTypes.Blank:
          image = Properties.Resources.BlankCircle;
          break;

        case SeverityTypes.Debug:
          image = Properties.Resources.Debug;
          break;
        case SeverityTypes.Debug2:
          image = Properties.Resources.Debug2;
          break;
        case SeverityTypes.Error:
          image = Properties.Resources.Error;
          break;
        case SeverityTypes.Error2:
          image = Properties.Resources.Error2;
          break;
        case SeverityTypes.Fatal:
          image = Properties.Resources.Fatal;
          break;
        case SeverityTypes.Fatal2:
          image = Properties.Resources.Fatal2;
          break;
        case SeverityTypes.Info:
          image = Properties.Resources.Info;
          break;
        case SeverityTypes.Info2:
          image = Properties.Resources.Info2;
          break;
        case SeverityTypes.Trace:
          image = Properties.Resources.Trace;
          break;
        case SeverityTypes.Trace2:
          image = Properties.Resources.Trace2;
          break;
        case SeverityTypes.Unknown:
          image = Properties.Resources.CircleLine;
          break;
        case SeverityTypes.Unknown2:
          image = Properties.Resources.CircleLine2;
          break;
        case SeverityTypes.Warning:
          image = Properties.Resources.Warning;
          break;
        case SeverityTypes.Warning2:
          image = Properties.Resources.Warning2;
          break;
        // Catches integers outside the enum, which XmlRead can produce because it casts without a
        // range check.
        default:
          image = Properties.Resources.Question;
          break;
      }

      if (image != null)
      {
        // A failure to make the image transparent is swallowed and the opaque image is still
        // returned.
        try
        {
          image.MakeTransparent();
        }
        catch (Exception)
        {
        }
      }

      return image;
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Text is compared exactly, case included; other is not null-checked, and the object overload
    /// checks it before calling this.
    /// </summary>
    protected bool Equals(SeverityFilter other)
    {
      return other.SeverityType == SeverityType &&
          other.Enabled == Enabled &&
          other.Text == Text &&
          other.ChartColor == ChartColor;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
        return false;
      if (ReferenceEquals(this, obj))
        return true;
      // Requires the exact same runtime type, so an instance of a derived type never equals a base
      // instance.
      if (obj.GetType() != GetType())
        return false;
      return Equals((SeverityFilter) obj);
    }

    public override int GetHashCode()
    {
      // Hashes a string built from the same four values that Equals compares, so equal filters get
      // equal hashes.
      var hash = string.Format("{0}{1}{2}{3}", SeverityType, Enabled, Text, ChartColor);
      return hash.GetHashCode();
    }

    #endregion

    #region operators

    public static bool operator ==(SeverityFilter left, SeverityFilter right)
    {
      // The static object.Equals handles one or both sides being null before it calls the
      // override.
      return Equals(left, right);
    }

    public static bool operator !=(SeverityFilter left, SeverityFilter right)
    {
      return !(left == right);
    }
    #endregion

    #region Serialization

    public void XmlRead(XmlNode parentNode)
    {
      try
      {
        int type = 0;
        // The type is read as an integer and cast directly; Enabled and Text pass their current
        // values as the fallbacks.
        XmlHelper.FirstChildValue(parentNode, NodeType, ref type);
        SeverityType = (SeverityTypes)type;
        Enabled = XmlHelper.FirstChildValue(parentNode, NodeEnabled, Enabled);
        Text = XmlHelper.FirstChildValue(parentNode, NodeText, Text);
        ChartColor = Color.FromArgb(0, 0, 0, 0);
        var colorStr = "";
        XmlHelper.FirstChildValue(parentNode, NodeChartColor, ref colorStr);
        if (!string.IsNullOrEmpty(colorStr))
        {
          // Parses the "#AARRGGBB" text that XmlWrite produces through Color.ToString.
          ChartColor = (Color) System.Windows.Media.ColorConverter.ConvertFromString(colorStr);
        }
      }
      catch (Exception ex)
      {
        // Errors are only logged, so values read before the failure stay set while the rest keep
        // their earlier values.
        _logger.Error("Error occurred processing config file: " + ex);
      }
    }

    public void XmlWrite(XmlTextWriter textWriter)
    {
      try
      {
        textWriter.WriteStartElement(NodeSeverityFilter);
        XmlHelper.AddNode(textWriter, NodeType, ((int) SeverityType).ToString());
        // Enabled is written as 1 or 0 rather than as True or False.
        XmlHelper.AddNode(textWriter, NodeEnabled, (Enabled ? 1 : 0).ToString());
        XmlHelper.AddNode(textWriter, NodeText, Text);
        if (!IsColorClear())
        {
          XmlHelper.AddNode(textWriter, NodeChartColor, ChartColor.ToString());
        }
        textWriter.WriteEndElement();
      }
      catch (Exception ex)
      {
        _logger.Error("Error occurred saving config file: " + ex);
      }
    }

    #endregion
  }
}
