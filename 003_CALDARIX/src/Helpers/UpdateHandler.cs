/*
 * Keeps the application name and version given to the constructor and exposes both read-only.
 * checkForUpdates takes its own name and version arguments rather than the stored ones and returns
 * a new list. downloadUpdates returns true.
 */
using System;
using System.Collections.Generic;

namespace CALDARIX.Helpers {
  public class UpdateHandler {
    private Version _applicationVersion;
    private string _applicationName;


    public UpdateHandler(string ApplicationName, Version ApplicationVersion) {
      _applicationName = ApplicationName;
      _applicationVersion = ApplicationVersion;
    }

    public Version applicationVersion {
      get { return _applicationVersion; }
    }

    public string applicationName {
      get { return _applicationName; }
    }

    public List<AvailableUpdates> checkForUpdates(string applicationname, Version primaryVersion) {
      return new List<AvailableUpdates>();
    }

    public bool downloadUpdates() {

      return true;
    }
  }
}
