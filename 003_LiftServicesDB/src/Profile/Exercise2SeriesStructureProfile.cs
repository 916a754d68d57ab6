namespace LiftServicesDB.Profile
{
  using System;
  using System.Collections.Generic;
  using System.Text;
  using EntityDataModel;
  using Util;

  /// <summary>
  /// Parameter for finding domain solution exercises which are
  /// attached to a certain SeriesStructure in accordance to their 
  /// solution status and the recursion level configuration.
  /// </summary>
  [Serializable]
  public class Exercise2SeriesStructureProfile
  {
    /// <summary>
    /// Parameters for exercises attached to a series structure, optionally including its
    /// substructures, filtered by status, licence packet and dynamic flag. Every member is optional
    /// and may be null.
    /// </summary>
    private SeriesStructure m_oSeriesStructure;
    private List<int> m_oStatusList;
    private bool m_bUseStatusProfile;
    private bool m_bRecurseSeriesStructure;
    private LicencePacket m_oLicencePacket;
    private PagingParameters m_oPagingParameters;
    private OrderList m_oOrderList;
    /// <summary>
    /// Null means the dynamic flag is not evaluated at all. True or false selects only exercises
    /// with that flag value.
    /// </summary>
    private bool? m_oIsDynamicExercise;

    /// <summary>
    /// Gets or sets the series structure to that exercises are attached.
    /// </summary>
    /// <value>The series structure.</value>
    public SeriesStructure SeriesStructure
    {
      get { return m_oSeriesStructure; }
      set { m_oSeriesStructure = value; }
    }

    /// <summary>
    /// Gets or sets if the subordinated series structures have to recursed or not.
    /// </summary>
    /// <value>The flag recurse series structure.</value>
    public bool RecurseSeriesStructure
    {
      get { return m_bRecurseSeriesStructure; }
      set { m_bRecurseSeriesStructure = value; }
    }

    /// <summary>
    /// Gets or sets the corresponding matching status.
    /// </summary>
    /// <value>The list of solution status.</value>
    public List<int> StatusList
    {
      get { return m_oStatusList; }
      set { m_oStatusList = value; }
    }

    /// <summary>
    /// Gets or sets a value if the value of <see cref="StatusList"/> is used or not.
    /// </summary>
    /// <value>The flag use status profile.</value>
    public bool UseStatusProfile
    {
      get { return m_bUseStatusProfile; }
      set { m_bUseStatusProfile = value; }
    }

    /// <summary>
    /// Gets or sets active Licence Packet.
    /// </summary>
    /// <value>The LicencePacket</value>
    public LicencePacket LicencePacket
    {
      get { return m_oLicencePacket; }
      set { m_oLicencePacket = value; }
    }

    /// <summary>
    /// Gets or sets Paging Parameters if is used search exercise for series structure in active network and result should with paging parameters.
    /// </summary>
    /// <value>The Paging Parameters</value>
    public PagingParameters PagingParameters
    {
      get { return m_oPagingParameters; }
      set { m_oPagingParameters = value; }
    }

    /// <summary>
    /// Gets or sets the order list.
    /// </summary>
    /// <value>The order list</value>
    public OrderList OrderList
    {
      get { return m_oOrderList; }
      set { m_oOrderList = value; }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is dynamic exercise.
    /// </summary>
    /// <value><c>null</c>, if don't evaluate flag; 
    /// <c>true</c>, if it is a dynamic exercise;
    /// <c>false</c> otherwise.</value>
    public bool? IsDynamicExercise
    {
      get { return m_oIsDynamicExercise; }
      set { m_oIsDynamicExercise = value; }
    }

    /// <summary>
    /// Adds a new status.
    /// Null status item don't change list.
    /// </summary>
    /// <param name="oStatus">new solution status</param>
    public void AddStatus(Status oStatus)
    {
      // The list is created lazily, so StatusList stays null until the first status is added.
      if (m_oStatusList == null)
      {
        m_oStatusList = new List<int>();
      }

      // Duplicates are skipped, so each status appears at most once. Status is an enum value, so a
      // null can never reach this method.
      if (!m_oStatusList.Contains((int)oStatus))
      {
        m_oStatusList.Add((int)oStatus);
      }
    }

    /// <summary>
    /// check if status corrupted is set
    /// </summary>
    /// <returns>Flag</returns>
    public bool ContainsCorruptedStatus()
    {
      // Corrupted works as a separate flag and is not a status to match.
      return m_oStatusList != null && m_oStatusList.Contains((int)Status.Corrupted);
    }

    /// <summary>
    /// Checks and returns a status list without corrupted status
    /// </summary>
    /// <returns>ControlledStatusList</returns>
    public List<int> GetRealStatusList()
    {
      // Always returns a new list, empty when no statuses are set, and the stored list is left
      // unchanged.
      List<int> oStatusList = new List<int>();
      if (m_oStatusList != null)
      {
        foreach (int iStatus in m_oStatusList)
        {
          if (iStatus != (int)Status.Corrupted)
          {
            oStatusList.Add(iStatus);
          }
        }
      }

      return oStatusList;
    }

    /// <summary>
    /// override of tostring method
    /// </summary>
    /// <returns>string</returns>
    public override string ToString()
    {
      StringBuilder sbProfileContent = new StringBuilder();

      // LicencePacket is not included in this output, even though it is part of the profile.
      sbProfileContent.AppendLine(ObjectServices.GetParamsString("SeriesStructure", SeriesStructure));
      sbProfileContent.AppendLine(ObjectServices.GetParamsString("RecurseSeriesStructure", RecurseSeriesStructure));
      sbProfileContent.AppendLine(ObjectServices.GetParamsString("StatusList", StatusList));
      sbProfileContent.AppendLine(ObjectServices.GetParamsString("UseStatusProfile", UseStatusProfile));
      sbProfileContent.AppendLine(ObjectServices.GetParamsString("IsDynamicExercise", IsDynamicExercise));
      sbProfileContent.AppendLine(ObjectServices.GetParamsString("PagingParameters", PagingParameters));
      sbProfileContent.AppendLine(ObjectServices.GetParamsString("OrderList", OrderList));


      return sbProfileContent.ToString();
    }

    #region HashCode
    /// <summary>
    /// method to get the hash-codes
    /// </summary>
    /// <returns>hash code</returns>
    public override int GetHashCode()
    {
      // Uses the reference-based hash from object, so the hash code does not follow the profile's
      // contents.
      int hash = base.GetHashCode();

      return hash;
    }
    #endregion
  }
}
