/*
 * Holds a span as separate years, months and days, and orders spans field by field: years, then
 * months, then days. totalMonths folds in years, so 2 years and 3 months gives 27.
 */
using System;

namespace CALDARIX.Models
{
public struct TimeDuration:IComparable
{
  public uint years { get; set; }
  public byte months { get; set; }
  public byte days { get; set; }

  public uint totalMonths { get { return years * 12 + months; } }

  /// <summary>
  /// Any object that is not a TimeDuration, including null, compares as -2.
  /// </summary>
  public int CompareTo(object obj) {

    if(obj is TimeDuration) {
      if(this.years == ((TimeDuration)obj).years) {
        if(this.months == ((TimeDuration)obj).months) {
          if(this.days == ((TimeDuration)obj).days) return 0;
          else return days.CompareTo(((TimeDuration)obj).days);
        }
        else return months.CompareTo(((TimeDuration)obj).months);
      }
      else return this.years.CompareTo(((TimeDuration)obj).years);

    }
    else return -2;
  }

}
}
