/*
 * Handles the main panel's menu actions and setup helpers. These cover saving a case to a file,
 * switching between eco-map and genogram views, building a genogram from the current objects and
 * relation lines, toggling between anonymised and public display, and opening a file with the
 * first plugin importer that accepts it. Changes to the drawing go through command objects passed
 * to a command manager's executeAndAdd. Long operations raise the wait-cursor and wait-on-layout
 * flags and clear them in finally blocks. Importers are loaded once into a list that later imports
 * reuse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Functions;
using SocialMap.SocialMapPerspective2.Controls.Commands;
using SocialMap.SocialMapPerspective2.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Functions;
using SocialMap.SocialMapPerspective2.Helper;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.Core.Models;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.Core.Interfaces.Export;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
  /// <summary> 
  /// Main Docking Panel based on dotnetbar library.
  /// </summary>
  public partial class SM_SocialMapMainPanel : SM_ControlDraft, IxSocialMapPerspectiveData
  {
    #region private members

    /// <summary>
    /// Holds a view style that starts as EcoMap.
    /// </summary>
    private SM_ViewStyles _sm_workView = SM_ViewStyles.EcoMap;
    #endregion

    /// <summary>
    /// Stores the owning perspective and starts an empty exporter list; the parameterless
    /// constructor below leaves both unset.
    /// </summary>
    public SM_SocialMapMainPanel(SM_SocialMapPerspective2 socialmapPerspective)
    {
      sm_socialmapPerspective = socialmapPerspective;
      _sm_exporterList = new List<IExportConnector>();
    }

    public SM_SocialMapMainPanel()
    {
    }

    #region Events

    /// <summary>
    /// Saves the current case to a file in two steps. First the SaveWindow module must be licensed,
    /// otherwise message 98 is shown. Then, if the last connector used was a database, the current
    /// user needs the right checked below on the case. UseWaitCursor is cleared after the save or
    /// after a caught exception.
    /// </summary>
    void EventHandler_ToolStripMenuItem_Case_Save_Local_Click(object sender, EventArgs e)
    {
      try
      {
        if (!sm_license.IsModuleRegistered("SaveWindow"))
        {
          MessageBoxFunctions.showMessageBox(98);
          return;
        }
        // The rights check applies only when the last used connector is a database; sessions that
        // came from a file skip it.
        if (sm_perspectiveData.sm_connectorData.sm_lastUsedConnector.sm_connectorType == SM_DataConnectorType.Database && !sm_caseModel.sm_existsRight(this.sm_currentUser, "DBE91B23-2D2B-47CE-BD96-9FBC0D488A4B"))
        {
          MessageBoxFunctions.showMessageBox("socialmap.messages.missingrights.create_history", MessageBoxenTypes.OK);
          return;
        }
        sm_showSaveWindow(SM_DataConnectorType.File);
      }
      catch (Exception ex)
      {
        DebugLogbook.write(ex);
        SM_MessageBoxFunctions.showMessageBox(ex);
      }
      UseWaitCursor = false;
    }

    /// <summary>
    /// Same checks as the plain save handler. The one difference is that the stored flat-file name
    /// is cleared first, so the save window opens without the previously used file.
    /// </summary>
    void EventHandler_ToolStripMenuItem_Case_Save_LocalUnder_Click(object sender, EventArgs e)
    {
      try
      {
        if (!sm_license.IsModuleRegistered("SaveWindow"))
        {
          MessageBoxFunctions.showMessageBox(98);
          return;
        }
        if (sm_perspectiveData.sm_connectorData.sm_lastUsedConnector.sm_connectorType == SM_DataConnectorType.Database && !sm_caseModel.sm_existsRight(this.sm_currentUser, "DBE91B23-2D2B-47CE-BD96-9FBC0D488A4B"))
        {
          MessageBoxFunctions.showMessageBox("socialmap.messages.missingrights.create_history", MessageBoxenTypes.OK);
          return;
        }
        sm_perspectiveData.sm_connectorData.sm_flatFile = string.Empty;
        sm_showSaveWindow(SM_DataConnectorType.File);
      }
      catch (Exception ex)
      {
        DebugLogbook.write(ex);
        SM_MessageBoxFunctions.showMessageBox(ex);
      }
      UseWaitCursor = false;
    }

    /// <summary>
    /// Builds a genogram from the eco-map data. If sm_canAutoGenerateGenogram is false, the user is
    /// asked first. Yes deletes every existing genogram object; Cancel aborts; No keeps them and
    /// appends the new persons to the right. The family tree is then pasted person by person.
    /// Relation lines are created only when the old genogram was cleared or nothing needed
    /// clearing.
    /// </summary>
    void EventHandler_ToolStripMenuItem_View_AutoGenogram_Click(object sender, EventArgs e)
    {
      try
      {
        // This flag decides two things: whether the user is asked before building, and how persons
        // are positioned further down.
        bool somethingDeleted = sm_canAutoGenerateGenogram;
        if (!somethingDeleted)
        {
          var mbResult = MessageBoxFunctions.showMessageBox("deleteallobjectsbeforeautogenerategenogram", "socialmap.messages", MessageBoxenTypes.QuestionYesNoCancel);
          if (mbResult == DialogResult.Yes)
          {
            sm_workArea.sm_useWaitCursor = true;
            sm_workArea.sm_waitOnLayout = true;
            sm_workArea.sm_genoGramTabPage.sm_useWaitCursor = true;
            sm_workArea.sm_genoGramTabPage.sm_waitOnLayout = true;
            // Only objects whose view style equals Genogram exactly are gathered. They are removed
            // in one command with the per-object confirmation switched off.
            var objekts = sm_perspectiveData.sm_objektsData.sm_objekts.FindAll(match => match.sm_viewStyle == SM_ViewStyles.Genogram);
            var passA = new SM_ObjektDeleteCommand(objekts);
            passA.sm_askBeforeRemove = false;
            passA.sm_socialmapPerspective = sm_socialmapPerspective;
            sm_commandManager.executeAndAdd(passA);
            somethingDeleted = true;
          }
          else if (mbResult == DialogResult.Cancel)
          {
            return;
          }
        }
        // The converter reads all objects and relation lines and returns persons with generation
        // and X-position data; it is disposed when the build finishes.
        using (var converter = new WorkAreaToGenogramConverter())
        {
          converter.sm_perspectiveData = sm_perspectiveData;
          converter.persons = sm_perspectiveData.sm_objektsData.sm_objekts;
          converter.relations = sm_perspectiveData.sm_relationLineData.sm_relationLines;

          var familyTree=converter.sm_createFamilyTree();

          // Switches to the genogram view before anything is pasted onto the genogram page.
          sm_workView = SM_ViewStyles.Genogram;

          List<SM_Objekte> sortingTopToLow = new List<SM_Objekte>(familyTree.sm_persons.Count);

          try
          {
            sm_workArea.sm_useWaitCursor = true;
            sm_workArea.sm_waitOnLayout = true;
            sm_workArea.sm_genoGramTabPage.sm_useWaitCursor = true;
            sm_workArea.sm_genoGramTabPage.sm_waitOnLayout = true;
            foreach (var FamilyPart in familyTree.sm_persons)
            {
              // A person is skipped if it already has a genogram copy, unless that copy's
              // sm_savingIgnoreState is set. A person without a generation is skipped as well.
              if (FamilyPart.sm_person.sm_genogramCopy != null && !FamilyPart.sm_person.sm_genogramCopy.sm_savingIgnoreState)
              { continue; }
              if (FamilyPart.sm_generation == null)
              { continue; }
              // paste
              var pass = new SM_ObjektPasteCommand(FamilyPart.sm_person);
              // Pastes the person as a copy onto the genogram page. The steps below read the new
              // copy through sm_person.sm_genogramCopy.
              pass.sm_setParameter(sm_workArea.sm_genoGramTabPage, SM_ObjektPastCommandAction.Copy);
              sm_workArea.sm_commandManager.executeAndAdd(pass);
              // Looks for the generation line whose result data is the same generation object the
              // converter assigned to this person.
              var generationLine = FamilyPart.sm_generation == null ? null : sm_workArea.sm_genoGramTabPage.sm_generationLines.Find(match => match.sm_generationResult != null && match.sm_generationResult.sm_generationData == FamilyPart.sm_generation);
              if (generationLine != null)
              {
                // follow layout information
                if (somethingDeleted)
                {
                  // After a clearing, or with nothing to clear, the converter's X position is used
                  // as is.
                  FamilyPart.sm_person.sm_genogramCopy.sm_moveMe(generationLine, FamilyPart.sm_locationX);
                }
                else
                {
                  //// search rightest point in generation line and place person there
                  int rightest = FamilyPart.sm_locationX;
                  // Finds the largest X among the other objects already on this line, starting
                  // from the converter's X. Example: converter X 100 and others at 250 and 600
                  // give 600, so the copy moves to 940. If every other object lies left of 100, it
                  // goes to 440.
                  generationLine.sm_objekte.ForEach(match =>
                  {
                    if (match.sm_original != FamilyPart.sm_person)
                    {
                      int test = match.sm_getLocation(SM_LocationPoint.ControlStartLocation | SM_LocationPoint.ImageCenterLocation).X;
                      if (test > rightest)
                      {
                        rightest = test;
                      }
                    }
                  }
                  );
                  FamilyPart.sm_person.sm_genogramCopy.sm_moveMe(generationLine, rightest + 340);
                }
                sortingTopToLow.Add(FamilyPart.sm_person.sm_genogramCopy);
              }
            }
            // Runs once all persons are placed and moves the generation lines behind them.
            sm_workArea.sm_genoGramTabPage.sendGenerationToBack();

            // create relations

            if (somethingDeleted)
            {
              // For each parent relation of each person, a genogram line is drawn only if three
              // things hold. Both ends have genogram copies, both copies sit on the same
              // generation line, and the relation has at least one non-default type marked as a
              // child or parent relation.
              foreach (var x in familyTree.sm_persons)
              {
                foreach (var relation in x.sm_parentRelations)
                {
                  if (relation.sm_start != null && relation.sm_end != null)
                  {
                    var start = relation.sm_start.sm_person.sm_genogramCopy;
                    var end = relation.sm_end.sm_person.sm_genogramCopy;
                    if (end != null && start != null && start.sm_generationLine == end.sm_generationLine
                      && relation.sm_relation.sm_relationtypes.Exists(m=>!m.sm_realtionTypeDef.sm_defaultSocialMapType && (m.sm_realtionTypeDef.sm_isChildRelationType || m.sm_realtionTypeDef.sm_isParentRelationType)))
                    {
                      // Draws only when the check finds the line drawable and either allowed in
                      // the genogram view style or marked as an activated hidden relation line.
                      SM_RelationDrawInformation drawInformation = start.sm_createableCheck(start, end);
                      if (drawInformation.sm_drawable && (((drawInformation.sm_viewStyle & SM_ViewStyles.Genogram) == SM_ViewStyles.Genogram) || drawInformation.sm_activedHiddenRelationLine))
                      {
                        ICommand passA = new SM_RelationLineCreateCommand(start, end, SM_ViewStyles.Genogram, false);
                        ((SM_RelationLineCreateCommand)passA).sm_socialmapPerspective = sm_socialmapPerspective;
                        sm_workArea.sm_commandManager.executeAndAdd(passA);
                        ((SM_RelationLineCreateCommand)passA).sm_resultRelation.sm_raisePaint();
                        ((SM_RelationLineCreateCommand)passA).sm_resultRelation.Refresh();
                      }
                    }
                  }
                }
              }
              // handle child to parent relation
              foreach (var ChildRelation in familyTree.sm_genogramCreatableChildRelations)
              {
                // Child relations that lack either parent, or either parent's person, are skipped.
                if (ChildRelation.sm_parent1 == null || ChildRelation.sm_parent1.sm_person == null || ChildRelation.sm_parent2 == null || ChildRelation.sm_parent2.sm_person == null)
                { continue; }
                // search relation parent to parent
                SM_RelationLine parentToparent = sm_perspectiveData.sm_relationLineData.sm_relationLines.Find(match =>
                  match != null && match.sm_startObjekt != null && match.sm_endObjekt != null &&
                  ((match.sm_startObjekt.sm_original == ChildRelation.sm_parent1.sm_person.sm_original
                    && match.sm_endObjekt.sm_original == ChildRelation.sm_parent2.sm_person.sm_original)
                    || (match.sm_startObjekt.sm_original == ChildRelation.sm_parent2.sm_person.sm_original
                    && match.sm_endObjekt.sm_original == ChildRelation.sm_parent1.sm_person.sm_original))
                  && match.sm_viewStyle == SM_ViewStyles.Genogram);

                // If the parents are not yet linked, a parent-to-parent line is created under the
                // same drawability check. If the check fails, this child is skipped entirely.
                if (parentToparent == null)
                {
                  // create parent to parent relation
                  SM_RelationDrawInformation drawInformation = ChildRelation.sm_parent1.sm_person.sm_createableCheck(
                    ChildRelation.sm_parent1.sm_person.sm_genogramCopy,
                    ChildRelation.sm_parent2.sm_person.sm_genogramCopy);
                  if (!drawInformation.sm_drawable || (((drawInformation.sm_viewStyle & SM_ViewStyles.Genogram) != SM_ViewStyles.Genogram) && !drawInformation.sm_activedHiddenRelationLine))
                  { continue; }
                  ICommand passA = new SM_RelationLineCreateCommand(ChildRelation.sm_parent1.sm_person.sm_genogramCopy, ChildRelation.sm_parent2.sm_person.sm_genogramCopy, SM_ViewStyles.Genogram, false);
                  ((SM_RelationLineCreateCommand)passA).sm_socialmapPerspective = sm_socialmapPerspective;
                  sm_workArea.sm_commandManager.executeAndAdd(passA);
                  parentToparent = ((SM_RelationLineCreateCommand)passA).sm_resultRelation;
                  if (parentToparent != null)
                  {
                    parentToparent.sm_raisePaint();
                    parentToparent.Refresh();
                  }
                }

                if (parentToparent != null)
                {
                  // Attaches the child's genogram copy to the parent-to-parent line, limited to
                  // the GenogramChild view style. Each relation type of the child relation is then
                  // added to the new line.
                  ICommand passA = new SM_RelationLineCreateCommand(parentToparent, ChildRelation.sm_child.sm_person.sm_genogramCopy, false);
                  ((SM_RelationLineCreateCommand)passA).sm_socialmapPerspective = sm_socialmapPerspective;
                  ((SM_RelationLineCreateCommand)passA).sm_allowedViewStyle = SM_ViewStyles.GenogramChild;
                  sm_workArea.sm_commandManager.executeAndAdd(passA);
                  foreach (var definition in ChildRelation.sm_relationsTypes)
                  {
                    var resultType = new SM_RelationTypeResult(definition);
                    sm_perspectiveData.sm_relationLineData.sm_addRelationType(((SM_RelationLineCreateCommand)passA).sm_resultRelation, resultType);
                  }
                }
              }
            }
          }
          finally
          {
            // Clears the flags in the reverse order they were set and calls sm_checkAutoGenogram,
            // even when the build threw.
            sm_workArea.sm_genoGramTabPage.sm_waitOnLayout = false;
            sm_workArea.sm_genoGramTabPage.sm_useWaitCursor = false;
            sm_workArea.sm_waitOnLayout = false;
            sm_workArea.sm_useWaitCursor = false;
            sm_checkAutoGenogram();
          }
        }
      }
      catch (Exception ex)
      {
        DebugLogbook.write(ex);
        SM_MessageBoxFunctions.showMessageBox(ex);
      }
    }

    void EventHandler_ToolStripMenuItem_View_Genogram_Click(object sender, EventArgs e)
    {
      // Toggles the view: any style other than EcoMap becomes EcoMap.
      if (sm_workView == SM_ViewStyles.EcoMap)
        sm_workView = SM_ViewStyles.Genogram;
      else
        sm_workView = SM_ViewStyles.EcoMap;
    }
    #endregion

    #region functions
    /// <summary>
    /// Rebuilds the autocomplete list from scratch. The list is cleared, then filled from the
    /// objects anamnesis table and then the lines anamnesis table.
    /// </summary>
    public void sm_createStringCollectionForCaseData()
    {
      if (sm_window.sm_stringCollection.Count > 0)
      { sm_window.sm_stringCollection.Clear(); }
      sm_createStringCollectionForCaseData(sm_perspectiveData.sm_elementData.Tables[SM_DataTables.objects_anamnesis.ToString()]);
      sm_createStringCollectionForCaseData(sm_perspectiveData.sm_elementData.Tables[SM_DataTables.lines_anamnesis.ToString()]);
    }
    public void sm_createStringCollectionForCaseDataAsync()
    {
      // Queues the same rebuild on a thread-pool thread and returns at once.
      ThreadPool.QueueUserWorkItem(stateinfo => sm_createStringCollectionForCaseData());
    }

    void sm_createStringCollectionForCaseData(DataTable table)
    {
      // Skips rows whose value is the text True or False, so checkbox-style answers stay out of
      // the suggestions.
      DataRow[] rows = table.Select(@"value<>'True' AND value<>'False'");
      AutoCompleteStringCollection existingItems = sm_window.sm_stringCollection;
      List<string> itemsToadd = new List<string>(rows.Length);
      string value;
      for (int i = 0; i < rows.Length; i++)
      {
        if (rows[i].IsNull("value"))
        { continue; }
        value = rows[i]["value"].ToString().Trim();
        // Values are trimmed first. Empty and one-character values are dropped, and so are
        // duplicates, but duplicates are checked only within this table: " ab " becomes "ab",
        // while "x" is dropped. A value found in both tables is therefore added twice.
        if (string.IsNullOrEmpty(value) || value.Length <= 1 || itemsToadd.Contains(value))
        { continue; }
        itemsToadd.Add(value);
      }
      // Adds all gathered values in one AddRange call.
      existingItems.AddRange(itemsToadd.ToArray());
      rows = null;
    }

    void sm_loadUserDefinedWorkAreaFont()
    {
      float fontSize;
      string fontName;
      FontStyle fontStyle;
      // The work-area font changes only when size, name and style can all be read from the user
      // settings and a work area exists. The panel's own Font goes to checkFont as the last
      // argument.
      if (sm_perspectiveData.sm_userData.sm_getAsFloat(SM_SocialMapSettings.WorkAreaFontSize.ToString(), this, out fontSize)
        && sm_perspectiveData.sm_userData.sm_getAsString(SM_SocialMapSettings.WorkAreaFontName.ToString(), this, out fontName)
        && sm_perspectiveData.sm_userData.sm_getAsFontStyle(SM_SocialMapSettings.WorkAreaFontStyle.ToString(), this, out fontStyle)
        && sm_workArea != null)
      {
        sm_workArea.Font = FontFunctions.checkFont(fontName, fontSize, fontStyle, Font);
      }
    }

    /// <summary>
    /// Shows or hides the object explorer bar and sets AutoHide to the opposite of visibility. With
    /// stopLayouting set, the change is wrapped in the wait-cursor and layout-suspension flags,
    /// which the finally block always clears.
    /// </summary>
    void sm_showObjektExplorer(bool showIt, bool stopLayouting = true)
    {
      try
      {
        if (stopLayouting)
        {
          sm_useWaitCursor = true;
          sm_waitOnLayout = true;
        }

        _barObjectExplorer.Visible = showIt;
        _barObjectExplorer.AutoHide = !showIt;
      }
      finally
      {
        if (stopLayouting)
        {
          sm_waitOnLayout = false;
          sm_useWaitCursor = false;
        }
      }
    }

    /// <summary>
    /// Works like the explorer toggle. It also sets the property window's sm_break while the bar is
    /// hidden and reloads the window's controls when the bar is shown.
    /// </summary>
    void sm_showPropertyWindow(bool showIt, bool stopLayouting = true)
    {
      try
      {
        if (stopLayouting)
        {
          sm_useWaitCursor = true;
          sm_waitOnLayout = true;
        }

        _barPropertyWindow.Visible = showIt;
        _barPropertyWindow.AutoHide = !showIt;
        sm_propertyWindow.sm_break = !showIt;
        if (showIt)
          sm_propertyWindow.sm_reloadControls();
      }
      finally
      {
        if (stopLayouting)
        {
          sm_waitOnLayout = false;
          sm_useWaitCursor = false;
        }
      }
    }

    public void sm_setLayoutDefinition()
    {
      // Copies the docking manager's current layout definition into sm_layoutDefinition.
      sm_layoutDefinition = sm_dotNetBarManager.LayoutDefinition;
    }

    /// <summary>
    /// Applies the birth-date and death-date display settings to the work area. Nothing happens
    /// without perspective data. Settings that are missing are ignored.
    /// </summary>
    void sm_loadUserDefinedObjektSettings()
    {
      if (sm_perspectiveData == null)
      {
        return;
      }

      bool showBirthdate = false;
      bool showDeathdate = false;      
      bool callUserSettingChanged = false;
      // The ShowDeathDateOnObjekts setting is read into showBirthdate and controls
      // sm_showObjektDeathDate.
      if (sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.ShowDeathDateOnObjekts.ToString(), this, out showBirthdate))
      {
        if (sm_workArea.sm_showObjektDeathDate != showBirthdate)
        {
          sm_workArea.sm_showObjektDeathDate = showBirthdate;
          callUserSettingChanged = true;
        }
      }

      // The ShowBirthdateOnObjekts setting is read into showDeathdate and controls
      // sm_showObjektBirthDate.
      if (sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.ShowBirthdateOnObjekts.ToString(), this, out showDeathdate))
      {
        if (sm_workArea.sm_showObjektBirthDate != showDeathdate)
        {
          sm_workArea.sm_showObjektBirthDate = showDeathdate;
          callUserSettingChanged = true;
        }
      }
      
      // If either flag changed, the work area gets one notification, always keyed with
      // ShowBirthdateOnObjekts.
      if (callUserSettingChanged)
      {
        sm_workArea.sm_onUserSettingsChanged(SM_SocialMapSettings.ShowBirthdateOnObjekts);
      }
    }

    /// <summary>
    /// Returns true whenever the start arguments name a file, even if the import then fails,
    /// because sm_importFile handles its own errors. Returns false when there is nothing to open.
    /// </summary>
    internal bool sm_openCaseFromStartArguments()
    {
      if (sm_window.sm_startArguments.sm_containsArgs &&
          !string.IsNullOrEmpty(sm_window.sm_startArguments.sm_openFile))
      {
        sm_importFile(sm_window.sm_startArguments.sm_openFile);
      }
      else
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Shows the new-case dialog. Returns false on anything but OK, and false when an exception is
    /// caught and reported. Otherwise returns whether a case model was created.
    /// </summary>
    bool sm_showNewCaseWindow()
    {
      try
      {
        DebugLogbook.write(LogbookActions.MethodStart);
        using (var frm = new SM_DialogCaseNew())
        {
          frm.sm_window = sm_window;
          frm.sm_perspectiveData = sm_perspectiveData;

          if (frm.ShowDialog(this) != DialogResult.OK)
          {
            return false;
          }

          // Clears the flat-file name and makes the login connector the last used connector, so
          // the new case is not tied to a previously opened file.
          sm_perspectiveData.sm_connectorData.sm_flatFile = string.Empty;
          sm_perspectiveData.sm_connectorData.sm_setLoginConnectorAsLastConnector();

          SM_CaseModel newModel = sm_socialmapPerspective.sm_perspectiveData.sm_caseData.sm_create(frm.sm_caseName, frm.sm_recordKey);
          // The first placeholder receives the new case's guid, or the text error if no model was
          // created; the second receives whether creation succeeded.
          DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Error, "CreateNewCase = {1}, CaseGuid= {0}", newModel == null ? "error" : newModel.sm_guid, newModel != null);
          return newModel != null;
        }
      }
      catch (Exception e)
      {
        DebugLogbook.write(e);
        SM_MessageBoxFunctions.showMessageBox(e);
        return false;
      }
      finally
      {
        DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Error);
      }
    }
    /// <summary>
    /// Cycles the view state. Public goes to anonymised. Anonymised or Immediate goes back to full
    /// view, subject to two gates: the user must hold the right checked below, and may have to pass
    /// a password dialog. Any other state goes to anonymised and disables the toolbar button.
    /// </summary>
    void sm_toggleViewState()
    {
      if (sm_perspectiveData.sm_currentViewState == SM_ViewStates.Public)
      {
        // activate anonymise
        sm_perspectiveData.sm_setViewStateToAnonym();
        sm_setAnonymView();
      }
      else if (sm_perspectiveData.sm_currentViewState == SM_ViewStates.Anonym || sm_perspectiveData.sm_currentViewState == SM_ViewStates.Immediate)
      {
        // check user rights for public modul
        if (sm_caseModel != null && !sm_caseModel.sm_existsRight(this.sm_currentUser, "B3BA40B1-BC62-4056-93EA-FDB2AA100236"))
        {
          MessageBoxFunctions.showMessageBox("socialmap.messages.missingrights.viewpublic", MessageBoxenTypes.OK);
          return;
        }
        // deactivate anonymise
        if (SM_Defaults.DEFAULT_ANONYMISE_SHOW_PASSWORDWINDOW)
        {
          using (var checkdialog = new SM_DialogPasswordCheck())
          {
            checkdialog.sm_username = sm_perspectiveData.sm_userData.sm_currentUser.sm_loginName;
            // The dialog raises this event to confirm; the event is cancelled when the password
            // does not match the current user.
            checkdialog.sm_checkPassword += (object sender, CancelEventArgs e) => e.Cancel = !sm_perspectiveData.sm_userData.sm_checkPassword(sm_perspectiveData.sm_userData.sm_currentUser, checkdialog.sm_password);
            if (checkdialog.ShowDialog(this) != DialogResult.OK)
            {
              return;
            }
          }
        }
        sm_perspectiveData.sm_setViewStateToFull();
        sm_setPublicView();
      }
      else
      {
        sm_perspectiveData.sm_setViewStateToAnonym();
        sm_setAnonymView();
        _ToolStripButton_View_Anonym.Enabled = false;
      }
      // the shown element gets new entries, which read its values and its text in the new view
      if (sm_propertyWindow.sm_clickedElement != null)
      {
        sm_propertyWindow.sm_clearControls();
        sm_propertyWindow.sm_setControls(sm_propertyWindow.sm_clickedElement);
      }
    }

    /// <summary>
    /// The button's translation key names the state a click will switch to. In public view that is
    /// "anonym", with a closed-lock image and normal font. The menu item mirrors the button.
    /// </summary>
    internal void sm_setPublicView()
    {
      _ToolStripButton_View_Anonym.translationKey = "anonym";
      sm_workArea.SM_SetInformationLabel(sm_language.SM_GetText("Status.anonymisiert.aus"));
      _ToolStripButton_View_Anonym.Image = SocialMap.Core.Properties.Resources.res_Bitmap_ProtectClose16x16;
      _ToolStripButton_View_Anonym.FontBold = false;
      _ToolStripButton_View_Anonym.HotFontBold = false;
      _ToolStripMenuItem_View_Anonym.translationKey = _ToolStripButton_View_Anonym.translationKey;
      _ToolStripMenuItem_View_Anonym.Image = SocialMap.Core.Properties.Resources.res_Bitmap_ProtectClose16x16;
      _ToolStripMenuItem_View_Anonym.FontBold = false;
      _ToolStripMenuItem_View_Anonym.HotFontBold = false;

    }
    /// <summary>
    /// Mirror of sm_setPublicView. The key becomes "public", the image an open lock, and both
    /// button and menu item turn bold to mark the anonymised state.
    /// </summary>
    internal void sm_setAnonymView()
    {
      _ToolStripButton_View_Anonym.translationKey = "public";
      sm_workArea.SM_SetInformationLabel(sm_language.SM_GetText("Status.anonymisiert.an"));

      _ToolStripButton_View_Anonym.Image = SocialMap.Core.Properties.Resources.res_Bitmap_ProtectOpen16x16;
      _ToolStripButton_View_Anonym.FontBold = true;
      _ToolStripButton_View_Anonym.HotFontBold = true;
      _ToolStripMenuItem_View_Anonym.translationKey = _ToolStripButton_View_Anonym.translationKey;
      _ToolStripMenuItem_View_Anonym.Image = SocialMap.Core.Properties.Resources.res_Bitmap_ProtectOpen16x16;
      _ToolStripMenuItem_View_Anonym.FontBold = true;
      _ToolStripMenuItem_View_Anonym.HotFontBold = true;
    }

    /// <summary>
    /// Loads importer plugins only on the first call. Every later call returns at once and reuses
    /// the list, even when it is empty.
    /// </summary>
    void sm_loadImporters()
    {
      if (_sm_importerList != null)
      {
        return;
      }

      _sm_importerList = new List<ISocialMapImporter>();
      List<IPlugin> importers = PluginLoader.instance().getInitializedClasses(typeof(ISocialMapImporter));

      ISocialMapImporter importerObject;
      for (int i = 0; i < importers.Count; i++)
      {
        // Only plugins that implement ISocialMapImporter are kept; each gets the window and
        // perspective before it is added.
        importerObject = importers[i] as ISocialMapImporter;
        if (importerObject != null)
        {
          importerObject.sm_window = sm_window;
          importerObject.sm_socialmapPerspective = this.sm_socialmapPerspective;
          _sm_importerList.Add(importerObject);
        }
      }

      importerObject = null;
      importers = null;
    }

    /// <summary>
    /// Opens a file with the first importer that accepts it. Each importer in turn gets the file
    /// path and is asked whether the file is valid. A rejecting importer has its path reset to
    /// empty. Example: with three importers where the second accepts, the first is reset, the
    /// second is used and the third is never asked.
    /// </summary>
    void sm_importFile(string file)
    {
      try
      {
        // A null or empty path returns before anything else happens.
        if (string.IsNullOrEmpty(file))
        { return; }
        if (sm_window != null)
        {
          // Sizes the panel to the window and repaints it before the import starts.
          Size = sm_window.Size;
          Update();
        }
        sm_loadImporters();
        sm_currentImporter = null;
        for (int i = 0; i < _sm_importerList.Count; i++)
        {
          _sm_importerList[i].sm_file = file;
          if (_sm_importerList[i].sm_isValidFile)
          {
            sm_currentImporter = _sm_importerList[i];
            break;
          }
          else
          {
            _sm_importerList[i].sm_file = string.Empty;
          }
        }

        // If no importer accepts the file, a message is shown and nothing is opened.
        if (sm_currentImporter == null)
        {
          MessageBoxFunctions.showMessageBox("couldnotfindimporterforthisfile", "socialmap.messages", MessageBoxenTypes.OK);
          return;
        }
        sm_currentImporter.sm_window = sm_window;
        sm_currentImporter.sm_open();
      }
      catch (Exception e)
      {
        DebugLogbook.write(e);
        SM_MessageBoxFunctions.showMessageBox(e);
      }
    }
    #endregion
  }
}
