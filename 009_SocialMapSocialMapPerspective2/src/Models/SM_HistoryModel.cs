/*
 * Holds one saved history entry of a case: its creator, phase, creation date, save notice and a
 * link to the preceding entry. The static helper sorts a list of entries by creation date in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SocialMap.Core.Models;
namespace SocialMap.SocialMapPerspective2.Models
{
  public class SM_HistoryModel:SM_ModelBase
  {
    /// <summary>
    /// The case is fixed at construction; its setter is private.
    /// </summary>
    public SM_HistoryModel(SM_CaseModel caseData)
    {
      sm_case = caseData;
    }

    public string sm_youngWelFareOfficeId { get; set; }
	
	public SM_HistoryModel sm_previousHistory { get; set; }

    public SM_CaseModel sm_case { get; private set; }

    public bool sm_isSaved { get; set; }

    public SM_UserModel sm_creator { get; set; }

    public bool sm_visible { get; set; }

    /// <summary>
    /// Zustand der History
    /// </summary>
    public SM_HistoryPhaseModel sm_phase { get; set; }

    public DateTime sm_creationDate { get; set; }

    public string sm_saveNotice { get; set; }

    public SM_ControllerSocialMapDataVersion sm_program { get; set; }

    /// <summary>
    /// Ascending or None sorts oldest first, Descending newest first; a null list throws
    /// ArgumentNullException. List.Sort is unstable, so entries with equal dates may change order.
    /// </summary>
    public static void sm_orderByCreationDate(List<SM_HistoryModel> sortList, SortOrder order)
    {
        if (sortList == null)
        {
            throw new ArgumentNullException("sortList");
        }
			
      sortList.Sort((x, y) =>
                {
                    if (order == SortOrder.Ascending || SortOrder.None == order)
                    {
                        return x.sm_creationDate.CompareTo(y.sm_creationDate);
                    }
                    else
                    {
                        return y.sm_creationDate.CompareTo(x.sm_creationDate);
                    }
                });
    }

    /// <summary>
    /// Shows the creation date and save notice, e.g. a date followed by the notice in parentheses.
    /// </summary>
    public override string ToString()
    { 
      return string.Format("{0} ({1})", sm_creationDate, sm_saveNotice);
    }
  }
}
