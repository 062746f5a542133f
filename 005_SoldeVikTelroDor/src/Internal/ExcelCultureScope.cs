/*
 * Switches the current thread's culture to the culture of Excel's UI language and puts the earlier
 * culture back on disposal. It also builds a date format pattern from Excel's international
 * settings. Begin reads the language id through GetUiLanguageId and GetLanguageId, which reads it
 * from Excel's LanguageSettings COM object and then releases that object. Dispose resets the
 * culture of the thread that calls it, so a scope should be disposed on the thread that began it.
 */
namespace SoldeVik.TelroDor.Internal
{
  #region Exel Utils
  using System;
  using System.ComponentModel;
  using System.Globalization;
  using System.Runtime.InteropServices;
  using System.Threading;
  using Microsoft.Office.Core;
  using Excel = Microsoft.Office.Interop.Excel;

  internal sealed class ExcelCultureScope : IDisposable
  {
    private CultureInfo _oldC;
    private CultureInfo _newC;
    /// <summary>
    /// The constructor is private, so instances come only from Begin, which fills both properties.
    /// </summary>
    private ExcelCultureScope()
    {
    }
    public CultureInfo OriginalCulture
    {
      get
      {
        return _oldC;
      }
      private set
      {
        _oldC = value;
      }
    }
    public CultureInfo ApplicationCulture
    {
      get
      {
        return _newC;
      }
      private set
      {
        _newC = value;
      }
    }
    public void Dispose()
    {
      // Calling Dispose again just assigns the same original culture a second time.
      Thread.CurrentThread.CurrentCulture = OriginalCulture;
    }

    public static ExcelCultureScope Begin(Excel.Application application)
    {
      if (application == null)
      {
        throw new ArgumentNullException(nameof(application));
      }
      // The culture is built before the thread's culture is touched, so an id that CultureInfo
      // cannot map throws and leaves the thread's culture unchanged.
      var applicationCulture = new CultureInfo(GetUiLanguageId(application));
      // The current culture is captured before the switch so that Dispose can restore it.
      var originalCulture = Thread.CurrentThread.CurrentCulture;
      Thread.CurrentThread.CurrentCulture = applicationCulture;
      return new ExcelCultureScope
      {
        OriginalCulture = originalCulture,
        ApplicationCulture = applicationCulture
      };
    }

    public static int GetUiLanguageId(Excel.Application application)
    {
      return GetLanguageId(application, MsoAppLanguageID.msoLanguageIDUI);
    }

    private static int GetLanguageId(Excel._Application application, MsoAppLanguageID languageType)
    {
      if (application == null)
      {
        throw new ArgumentNullException(nameof(application));
      }
      // Values not named in MsoAppLanguageID are rejected before any COM call is made.
      if (!Enum.IsDefined(typeof(MsoAppLanguageID), languageType))
      {
        throw new InvalidEnumArgumentException(nameof(languageType), (int)languageType, typeof(MsoAppLanguageID));
      }
      LanguageSettings settings = application.LanguageSettings;
      int languageId = settings.LanguageID[languageType];
      // The LanguageSettings wrapper is released as soon as the id has been read.
      Marshal.ReleaseComObject(settings);
      return languageId;
    }

    public static string GetLocalizedDateFormat(Excel._Application application)
    {
      if (application == null)
      {
        throw new ArgumentNullException(nameof(application));
      }
      // Excel returns each International value as an object. Flags are converted to digit counts:
      // a leading-zero flag gives two digits, and the four-digit-year flag gives 4, otherwise 2.
      int dayDigits = Convert.ToBoolean(application.International[Excel.XlApplicationInternational.xlDayLeadingZero]) ? 2 : 1;
      int monthDigits = Convert.ToBoolean(application.International[Excel.XlApplicationInternational.xlMonthLeadingZero]) ? 2 : 1;
      int yearDigits = Convert.ToBoolean(application.International[Excel.XlApplicationInternational.xl4DigitYears]) ? 4 : 2;
      string separator = Convert.ToString(application.International[Excel.XlApplicationInternational.xlDateSeparator]);
      char dayCode = Convert.ToChar(application.International[Excel.XlApplicationInternational.xlDayCode]);
      char monthCode = Convert.ToChar(application.International[Excel.XlApplicationInternational.xlMonthCode]);
      char yearCode = Convert.ToChar(application.International[Excel.XlApplicationInternational.xlYearCode]);
      int dateOrder = Convert.ToInt32(application.International[Excel.XlApplicationInternational.xlDateOrder]);

      string day = new string(dayCode, dayDigits);
      string month = new string(monthCode, monthDigits);
      string year = new string(yearCode, yearDigits);
      // With codes d, m and y, separator ".", leading zeros and four-digit years, order 1 gives
      // "dd.mm.yyyy". Order 2 gives year-month-day. Any other value gives month-day-year, for
      // example "m/d/yy".
      if (dateOrder == 1)
      {
        return string.Join(separator, day, month, year);
      }
      if (dateOrder == 2)
      {
        return string.Join(separator, year, month, day);
      }
      return string.Join(separator, month, day, year);
    }
  }
  #endregion
}
