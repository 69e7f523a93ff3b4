namespace Brividor.ExtendedElleliaControls {
  /// <summary>
  /// The labels of the preset date ranges.
  /// </summary>
  internal class Resource1 {
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal static global::System.Resources.ResourceManager ResourceManager {
      get {
        if (object.ReferenceEquals( resourceMan, null )) {
          resourceMan = new global::System.Resources.ResourceManager( "Brividor.ExtendedElleliaControls.Resource1", typeof( Resource1 ).Assembly );
        }
        return resourceMan;
      }
    }

    internal static global::System.Globalization.CultureInfo Culture {
      get { return resourceCulture; }
      set { resourceCulture = value; }
    }

    /// <summary>
    ///   Looks up a localized string similar to Today.
    /// </summary>
    internal static string TodayString {
      get {
        return ResourceManager.GetString( "TodayString", resourceCulture );
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Yesterday.
    /// </summary>
    internal static string YesterdayString {
      get {
        return ResourceManager.GetString( "YesterdayString", resourceCulture );
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to This week.
    /// </summary>
    internal static string ThisWeekString {
      get {
        return ResourceManager.GetString( "ThisWeekString", resourceCulture );
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Last week.
    /// </summary>
    internal static string LastWeekString {
      get {
        return ResourceManager.GetString( "LastWeekString", resourceCulture );
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to This month.
    /// </summary>
    internal static string ThisMonthString {
      get {
        return ResourceManager.GetString( "ThisMonthString", resourceCulture );
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Last month.
    /// </summary>
    internal static string LastMonthString {
      get {
        return ResourceManager.GetString( "LastMonthString", resourceCulture );
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to This year.
    /// </summary>
    internal static string ThisYearString {
      get {
        return ResourceManager.GetString( "ThisYearString", resourceCulture );
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Last year.
    /// </summary>
    internal static string LastYearString {
      get {
        return ResourceManager.GetString( "LastYearString", resourceCulture );
      }
    }
  }
}
