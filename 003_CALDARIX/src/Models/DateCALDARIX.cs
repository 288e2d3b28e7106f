using System;
using CALDARIX.Functions;
using Duration=CALDARIX.Models.TimeDuration;
using System.ComponentModel;
using CALDARIX.Helpers;

namespace CALDARIX.Models {
  /// <summary>
  /// Objekt um mit Datum umzugehen, das auch zwischen den Funktionen übertragen werden kann
  /// </summary>
  public class DateCALDARIX : IComparable {

    #region Constructors

    /// <summary>
    /// Erstellt ein Datum aus Tag, Monat und Jahr
    /// </summary>
    public DateCALDARIX (int day, int month, int year) : this (day, month, year, null) { }

    /// <summary>
    /// Erstellt ein Datum aus Tag, Monat und Jahr mit einem Ausgabeformat.
    /// Der 01.01.0001 wird als leeres Datum behandelt
    /// </summary>
    public DateCALDARIX (int day, int month, int year, string format) {
      // 01.01.0001, the value of default(DateTime), is stored as the empty date 0/0/0.
      if (day == 1 && month == 1 && year == 1) {
        day = 0;
        month = 0;
        year = 0;
      }
      // Out-of-range day or month values are silently ignored by the setters and keep 0.
      this.day = day;
      this.month = month;
      this.year = year;
      if (!String.IsNullOrEmpty (format)) {
        this.format = format;
      }
    }

    #endregion

    #region Statics

    public static string[] sm_availableDateFormats {
      get {
        return new string[]{
          "yyyy-mm-dd", 
          "yy-mm-dd", "yyyy-mm", 
          "yy-mm", "dd.mm.yyyy", 
          "dd.mm.yy", "mm-yyyy", 
          "mm.yyyy", "mm-yy", 
          "mm.yy", "yyyy", "yy"
        };
      }
    }

    /// <summary>
    /// Erstellt ein leeres Datum objekt
    /// </summary>
    public static DateCALDARIX sm_empty {
      get {
        return new DateCALDARIX (0, 0, 0);
      }
    }

    /// <summary>
    /// Nimmt den heutigen Tag als datum
    /// </summary>
    public static DateCALDARIX sm_now {
      get {
        DateTime now = DateTime.Now;
        return new DateCALDARIX (now.Day, now.Month, now.Year);
      }
    }

    /// <summary>
    /// Erstellt ein Datum aus einem annderen DateTime Objekt
    /// </summary>
    public static DateCALDARIX sm_parse (DateTime datum) {
      return new DateCALDARIX (datum.Day, datum.Month, datum.Year);
    }

    /// <summary>
    /// Erstellt ein Datum aus einem String im Format yyyy-mm-dd
    /// (Monat und Tag dürfen fehlen)
    /// </summary>
    ///<remarks>
    /// Beispiel:
    ///  string Input
    ///  DateCALDARIX meinDatum = DateCALDARIX.sm_parse(Input);
    /// </remarks>
    public static DateCALDARIX sm_parse (String datum) {
      DateCALDARIX ergebnis = sm_empty;
      if (!String.IsNullOrEmpty (datum)) {
        String[] werte = datum.Split (new char[] { '-' });
        if (werte.Length > 0) {
          // Writes straight into the fields and bypasses the range checks, so "2020-15-40" keeps
          // month 15 and day 40. Parts that fail to parse become 0.
          Int32.TryParse (werte[0], out ergebnis._year);
        }
        if (werte.Length > 1) {
          Int32.TryParse (werte[1], out ergebnis._month);
        }
        if (werte.Length > 2) {
          Int32.TryParse (werte[2], out ergebnis._day);
        }
      }
      return ergebnis;
    }
    #endregion

    #region Fields & Properties

    private int _day;

    /// <summary>
    /// Erhalte den Tag in Zahlen zurück
    /// </summary>
    public int day {
      get { return _day; }
      set {
        // Zero means "no day"; the upper bound ignores the month, so 31 is allowed for every
        // month.
        if (value >= 0 && value < 32) {
          _day = value;
        }
      }
    }

    private int _month;

    /// <summary>
    /// Erhalte den Monat (also die Nummer) zurück
    /// </summary>
    public int month {
      get { return _month; }
      set {
        if (value >= 0 && value < 13) {
          _month = value;
        }
      }
    }

    private int _year;

    /// <summary>
    /// Erhalte das Jahr (Zahl) zurück
    /// </summary>
    public int year {
      get { return _year; }
      set {
        _year = value;
      }
    }

    public bool showable {
      get {
        // A date with only a day set is not showable.
        return _year > 0 || _month > 0;
      }
    }
    
    /// <summary>
    /// Gibt die Anzahl der Jahre bis heute zurück
    /// </summary>
    public int computeDifferenceInYearsFromNow () {
      return this.computeDifferenceInYears (DateCALDARIX.sm_now);
    }

    /// <summary>
    /// Anzahl der Monate die bis zu dem Datum verstreichen
    /// </summary>
    public uint computeDifferenceInMonths(DateCALDARIX HigherDate) {
      Duration verstrichenerZeitraum = DateTimeFunctions.getDuration(this.toDateTime, HigherDate.toDateTime);
      return verstrichenerZeitraum.totalMonths;
    }

    /// <summary>
    /// Anzahl der Jahre die bis zu dem Datum verstreichen
    /// </summary>
    public int computeDifferenceInYears (DateCALDARIX HigherDate) {
      // Whole years between the two dates; a year is subtracted when the anniversary has not yet
      // been reached. Example: 2000-05-10 to 2010-05-09 gives 9. Missing months or days skip that
      // check.
      int result = HigherDate.year - this.year;
      if (month > 0 && HigherDate.month > 0) {
        if (HigherDate.month < month || (day > 0 && HigherDate.day > 0 && HigherDate.month == month && HigherDate.day < day)) result--;
      }
      return result;
    }

    /// <summary>
    /// Ist das Datum gültig
    /// </summary>
    public bool isComplete {
      get {
        return _day > 0 && _month > 0 && _year > 0;
      }
    }

    private string _format = "yyyy-mm-dd";

    /// <summary>
    /// Erhalte das DateCALDARIX Objekt als DateTime
    /// </summary>
    public DateTime toDateTime {
      get {
        if (this.isComplete) {
          int maxDays = this.maxDaysOfMonth;
          // Days beyond the end of the month are clamped, so 31.02.2021 becomes 28.02.2021.
          if (this._day > maxDays) {
            return new DateTime (this._year, this._month, maxDays);
          } else {
            return new System.DateTime (this._year, this._month, this._day);
          }
        } else {
          // Missing parts become 1; a year of 0 makes the DateTime constructor throw
          // ArgumentOutOfRangeException, so toDateTime does not accept empty dates.
          return new System.DateTime (this._year, this._month < 1 ? 1 : this._month, 1);
        }
      }
    }

    /// <summary>
    /// Gibt die Anzahl der Tage aus, die der Monat dieses Datumobjekts hat
    /// </summary>
    public int maxDaysOfMonth {
      get {
        if (this._month > 0 && this._year > 0) {
          return DateTimeFunctions.getDaysOfMonth (this._month, this._year);
        }
        // -1 marks an unknown month length when month or year is missing.
        return -1;
      }
    }

    /// <summary>
    /// Name des Wochentages
    /// </summary>
    public string dayName {
      get {
        return Language.GetText(this.toDateTime.DayOfWeek.ToString().ToLower(), "words.days");
      }
    }

    /// <summary>
    /// Monat als text
    /// </summary>
    public string monthName {
      get {
        return Language.GetText(this._month.ToString(), "words.month");
      }
    }

    /// <summary>
    /// Das datum als Text
    /// </summary>
    public string asText {
      get {
        String Text = string.Empty;

        var maxDays = this.maxDaysOfMonth;

        if (_day > 0 && _day < 32) {
          // The weekday is only added for a complete date whose day exists in that month.
          if (this.isComplete && maxDays > 0 && this._day <= maxDays) {
            Text += this.dayName + " " + Language.GetText ("the1", "words") + " ";
          }
          Text += _day.ToString() + ". ";
        }
        if (_month > 0 && _month < 13) {
          Text += this.monthName + " ";
        }
        if (_year > 0) {
          Text += this.yearAsString;
        }
        // A day past the end of the month is wrapped in "~ ... !" as a marker.
        if (_day > maxDays && maxDays > 0) {
          Text = "~ " + Text + " !";
        }
        return Text.Trim();
      }
    }

    /// <summary>
    /// Zeigt yyyy-MM
    /// </summary>
    public String shortString {
      get {
        return this.ToString(true);
      }
    }

    /// <summary>
    /// Erhalte das als Datumstyp formatierte Datum
    /// </summary>
    [DefaultValue ("yyyy-mm-dd")]
    public String format {
      get { return _format; }
      set { _format = value; }
    }

    #endregion

    #region Ausgabeformen

    /// <summary>
    /// Gibt das Datum im eingestellten Format (Standard yyyy-mm-dd) aus
    /// </summary>
    public override string ToString () {
      return this.ToString(this.format);
    }

    /// <summary>
    /// Gibt das datum eingesetzt in die Formatvariabel zurück
    /// </summary>
    public string ToString (string format) {
      // The order of the replacements matters: "yyyy" before "yy", and "mm"/"dd" before the
      // single-letter forms, so longer tokens are not broken up.
      string ergebnis = format.ToLower ();
      ergebnis = ergebnis.Replace ("yyyy", this.yearAsString);
      ergebnis = ergebnis.Replace ("yy", this.yearAsShortString);
      if (this.month > 0) {
        ergebnis = ergebnis.Replace ("mm", this.monthAsString);
        ergebnis = ergebnis.Replace ("m", this.month.ToString());

        if (this.day > 0) {
          ergebnis = ergebnis.Replace ("dd", this.dayAsString);
          ergebnis = ergebnis.Replace ("d", this.day.ToString());
        } else {
          // Without a month the day is dropped as well, so a day is never shown on its own.
          ergebnis = ergebnis.Replace ("d", "");
        }
      } else {
        ergebnis = ergebnis.Replace ("m", "");
        ergebnis = ergebnis.Replace ("d", "");
      }
      // Strips separators left over from removed parts, e.g. "yyyy-mm-dd" with no day gives
      // "2020-05".
      return ergebnis.Trim (new char[] { '.', '-' });
    }

    /// <summary>
    /// Gibt das Datum als JJJJ-MM oder JJJJ zurück, je nachdem ob ein
    /// Monat eingetragen wurde
    /// </summary>
    public string ToString (bool ForShow) {
      if (!ForShow) return this.ToString ();
      string ergebnis = string.Empty;
      if (_year < 1) {
        // An unknown year is shown as "????".
        ergebnis += "????";
      } else {
        ergebnis += this.yearAsString;
      }
      if (_month > 0) {
        ergebnis = ergebnis + "-" + this.monthAsString;
      }
      return ergebnis;
    }

    /// <summary>
    /// Tag im Format DD Zurückgeben
    /// </summary>
    public string dayAsString { get { return _day.ToString ("00"); } }

    /// <summary>
    /// Monat im Format MM
    /// </summary>
    public string monthAsString { get { return _month.ToString ("00"); } }

    /// <summary>
    /// Jahr im Format JJJJ
    /// </summary>
    public string yearAsString { get { return _year.ToString ("0000"); } }

    /// <summary>
    /// Jahr im Format JJ
    /// </summary>
    public string yearAsShortString { get { return _year.ToString ("0000").Substring (2); } }

    /// <summary>
    /// Gibt wahr zurück, wenn das Datum leer ist
    /// </summary>
    public bool isEmpty { get { return this._day == 0 && this._month == 0 && this._year == 0; } }
    #endregion


    #region IComparable Members

    /// <summary>
    /// CompareTo fuer DateCALDARIX
    /// </summary>
    public int CompareTo (object obj) {
      if (Object.ReferenceEquals (this, obj))
        return 0;

      if (obj is DateCALDARIX) {
        // Dates with year 0 sort after all dated values; when both are 0 this returns 1 in either
        // direction, so the order is not symmetric.
        if (this._year == 0) return 1;
        if (((DateCALDARIX)obj)._year == 0) return -1;
        int ergebnis = this._year.CompareTo (((DateCALDARIX)obj)._year);
        if (ergebnis == 0) {
          ergebnis = this._month.CompareTo (((DateCALDARIX)obj)._month);
          if (ergebnis == 0) {
            ergebnis = this._day.CompareTo (((DateCALDARIX)obj)._day);
          }
        }
        return ergebnis;
      }
      // Objects that are not DateCALDARIX, including null, are ordered after this date.
      return -1;
    }

    #endregion
  }
}
