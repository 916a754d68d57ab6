namespace LiftServicesDB.Profile
{
  using System;
  using System.Collections.Generic;
  using System.Text;
  using EntityDataModel;
  using Util;

  /// <summary>
  /// Parameter/Profile for finding domain solution exercises which are
  /// certain exercise severities in accordance to their solution status.
  /// Additional filter parameters:
  /// <list type="bullet">
  ///   <item>
  ///     <description>Premium product</description>
  ///   </item>
  /// </list>
  /// </summary>
  [Serializable]
  public class ExerciseSeverityProfile
  {
    /// <summary>
    /// Query parameters for exercises of a licence packet, filtered by solution status, with paging
    /// and sort order. Every member is optional and may be null.
    /// </summary>
    private LicencePacket m_oPacket;
    private List<int> m_oStatusList;
    private bool m_bUseStatusProfile;
    private PagingParameters m_oPagingParameters;
    private OrderList m_oOrderList;

    /// <summary>
    /// Initializes a new default instance of <see cref="ExerciseSeverityProfile"/> class.
    /// </summary>
    public ExerciseSeverityProfile()
    {
    }

    /// <summary>
    /// Initializes a new instance of <see cref="ExerciseSeverityProfile"/> class with the given id.
    /// </summary>
    public ExerciseSeverityProfile(int iId)
    {
      // Without this constructor the Id stays at its initializer value of -1.
      m_iId = iId;
    }

    /// <summary>
    /// Gets or sets Licence Packet.
    /// </summary>
    /// <value>The Licence Packet param</value>
    public LicencePacket LicencePacket
    {
      get { return m_oPacket; }
      set { m_oPacket = value; }
    }

    /// <summary>
    /// Gets or sets StatusList.
    /// </summary>
    /// <value>The status list</value>
    public List<int> StatusList
    {
      get { return m_oStatusList; }
      set { m_oStatusList = value; }
    }

    /// <summary>
    /// -1 is the default when the parameterless constructor is used.
    /// </summary>
    private int m_iId = -1;

    /// <summary>
    /// Gets or sets the Id.
    /// </summary>
    public int Id
    {
      get { return m_iId; }
      set { this.m_iId = value; }
    }

    /// <summary>
    /// Gets or sets use status profile.
    /// </summary>
    /// <value>The flag saying wether to use the status profile</value>
    public bool UseStatusProfile
    {
      get { return m_bUseStatusProfile; }
      set { m_bUseStatusProfile = value; }
    }

    /// <summary>
    /// Gets or sets Paging Parameters if is used search which exercise serevrities fulfill certain conditions and result should with paging parameters.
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
      // Corrupted is kept inside the list as a marker and is read separately from the
      // real statuses.
      return m_oStatusList != null && m_oStatusList.Contains((int)Status.Corrupted);
    }

    /// <summary>
    /// Checks and returns a status list without corrupted status
    /// </summary>
    /// <returns>ControlledStatusList</returns>
    public List<int> GetRealStatusList()
    {
      // Always returns a new list, empty when no statuses are set, so callers can filter on it
      // directly.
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
    ///  override of tostring method
    /// </summary>
    /// <returns>string</returns>
    public override string ToString()
    {
      StringBuilder sbProfileContent = new StringBuilder();

      sbProfileContent.AppendLine(ObjectServices.GetParamsString("LicencePacket", LicencePacket));
      sbProfileContent.AppendLine(ObjectServices.GetParamsString("StatusList", StatusList));
      sbProfileContent.AppendLine(ObjectServices.GetParamsString("Id", Id));
      sbProfileContent.AppendLine(ObjectServices.GetParamsString("UseStatusProfile", UseStatusProfile));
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
      // Uses the reference-based hash from object, so two equal-looking profiles still hash
      // differently.
      int hash = base.GetHashCode();

      return hash;
    }
    #endregion
  }
}
