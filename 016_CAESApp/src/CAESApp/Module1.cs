/*
 * Static handlers for a main frame's menu commands and their update callbacks, each taking the
 * CMainFrame as pThis. Most update handlers share one pattern: fetch the command's information
 * string from the GUI manager, gather a selection value, a tool value or a state flag from the
 * work state, the app's access rights or the view, and pass them to TextSet. The command handlers
 * change frame or document state directly: they toggle flags, switch the active punch tool and its
 * pane, set the hand tool, zoom the view, or route icon-list and export actions back to the frame.
 * Several handlers check m_pWorkDoc or m_pView for null first, so they do nothing while no
 * document or view is open.
 */
using System;

namespace CAESApp
{
    partial class Module1
    {
        /// <summary>
        /// Uses the same ExecuteCommand path as OnViewCommand, but with the fixed code 1042 instead
        /// of the menu ID.
        /// </summary>
        public static void OnViewZoom_Plus(CMainFrame pThis)
        {
            pThis.m_pToolManager.ExecuteCommand(pThis.m_pView, 1042);
        }

        public static void OnViewZoom_Reduce(CMainFrame pThis)
        {
            pThis.m_pToolManager.ExecuteCommand(pThis.m_pView, 2081);
        }

        /// <summary>
        /// TextSet gets zeros for both values when access right 15 is refused. Otherwise it gets
        /// the selection value and the current tool for this command ID. The selection value is
        /// read before the check, but only the granted branch uses it.
        /// </summary>
        public static void OnUpdateAppPrintPreview(CMainFrame pThis, CCmdUI pCmdUI)
        {
            ATL.CString his;
            int id_Tool;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);
            int hh_1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);

            CAESApp app = (CAESApp)AfxGetApp();
            if (app.ApplyDataAccessRight(15, 0) == 0)
            {
                pThis.m_pGuiManager.TextSet(his, 0, 0);
            }
            else
            {
                id_Tool = pThis.m_pWorkState.GetToolActually(pCmdUI.m_nID);
                pThis.m_pGuiManager.TextSet(his, hh_1, id_Tool);
            }
        }

        /// <summary>
        /// Follows the same pattern as OnUpdateAppPrintPreview, but checks access right 16.
        /// </summary>
        public static void OnUpdateAppPrint(CMainFrame pThis, CCmdUI pCmdUI)
        {
            ATL.CString his;
            int id_Tool;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);
            int hh_1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);

            CAESApp app = (CAESApp)AfxGetApp();
            if (app.ApplyDataAccessRight(16, 0) == 0)
            {
                pThis.m_pGuiManager.TextSet(his, 0, 0);
            }
            else
            {
                // Sets state and text
                id_Tool = pThis.m_pWorkState.GetToolActually(pCmdUI.m_nID);
                pThis.m_pGuiManager.TextSet(his, hh_1, id_Tool);
            }
        }

        /// <summary>
        /// Only the two-argument TextSet with 0 is used when both rights 17 and 18 return zero. If
        /// either one is granted, the selection and tool values are passed instead.
        /// </summary>
        public static void OnUpdateAppPrintSetup(CMainFrame pThis, CCmdUI pCmdUI)
        {
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            CAESApp app = (CAESApp)AfxGetApp();
            if (app.ApplyDataAccessRight(17, 0) == 0 && app.ApplyDataAccessRight(18, 0) == 0)
            {
                pThis.m_pGuiManager.TextSet(his, 0);
            }
            else
            {
                // Sets state and text
                pThis.m_pGuiManager.TextSet(his, pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID),
                    pThis.m_pWorkState.GetToolActually(pCmdUI.m_nID));
            }
        }

        /// <summary>
        /// Returns without calling TextSet when no view exists. ID 32862 has its own gate of right
        /// 31, a nonzero data page and a nonzero EntityObjectListTest(2048). If it passes, it skips
        /// the rights check below and always reaches the else branch.
        /// </summary>
        public static void OnUpdateToolOption(CMainFrame pThis, CCmdUI pCmdUI)
        {
            CAESApp app = (CAESApp)AfxGetApp();
            ATL.CString his;

            CEmbView pView = pThis.m_pView;
            if (pView == null)
            {
                return;
            }

            CEmbDoc doc = pThis.m_pWorkDoc;
            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            if (pCmdUI.m_nID == 32862)
            {
                if (app.ApplyDataAccessRight(31, 0) == 0 || pView.GetDataPage() == 0 || doc.EntityObjectListTest(2048) == 0)
                {
                    pThis.m_pGuiManager.TextSet(his, 0, 0);
                    return;
                }
            }

            // For every other ID, zeros are sent only when rights 23, 12 and 21 are all refused.
            // Any single granted right is enough.
            if (pCmdUI.m_nID != 32862 && app.ApplyDataAccessRight(23, 0) == 0 &&
                app.ApplyDataAccessRight(12, 0) == 0 && app.ApplyDataAccessRight(21, 0) == 0)
            {
                pThis.m_pGuiManager.TextSet(his, 0, 0);
            }
            else
            {
                int flag1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);
                int hh_1 = pThis.m_pWorkState.GetToolActually(pCmdUI.m_nID);
                pThis.m_pGuiManager.TextSet(his, flag1, hh_1);
            }
        }

        /// <summary>
        /// ID 32826, which OnPageZoom maps to OnZoomDesign, always gets 0 as its third value
        /// whatever GetToolActually returns.
        /// </summary>
        public static void OnUpdatePageZoom(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1, hh_1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            flag1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);

            hh_1 = pThis.m_pWorkState.GetToolActually(pCmdUI.m_nID);

            if (pCmdUI.m_nID != 32826)
            {
                pThis.m_pGuiManager.TextSet(his, flag1, hh_1);
            }
            else
            {
                pThis.m_pGuiManager.TextSet(his, flag1, 0);
            }
        }

        /// <summary>
        /// Flips the status-bar toggle. 0 becomes 1, and any nonzero value, not just 1, becomes 0.
        /// WorkStateSave then persists the new value.
        /// </summary>
        public static void OnToggle(CMainFrame pThis)
        {
            int hh_1;
            if (pThis.m_bSB_Toggle == 0)
            {
                hh_1 = 1;
            }
            else
            {
                hh_1 = 0;
            }
            pThis.m_bSB_Toggle = hh_1;

            CAESApp sth = (CAESApp)AfxGetApp();
            sth.WorkStateSave();
        }

        /// <summary>
        /// Passes the raw m_bSB_Toggle that OnToggle maintains, so after one toggle from 0 the
        /// third argument is 1.
        /// </summary>
        public static void OnUpdateToggle(CMainFrame pThis, CCmdUI pCmdUI)
        {
            ATL.CString his;
            int flag1, hh_1;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            flag1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);
            hh_1 = pThis.m_bSB_Toggle;

            pThis.m_pGuiManager.TextSet(his, flag1, hh_1);
        }

        /// <summary>
        /// Sets the revision flag to 1. Nothing in these handlers resets it.
        /// </summary>
        public static void OnPCStart(CMainFrame pThis)
        {
            pThis.m_bRevision = 1;
        }

        public static void OnUpdateContinuous(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int hh1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            hh1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);

            pThis.m_pGuiManager.TextSet(his, hh1);
        }

        public static void OnUpdateMarkTrimCheck(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            flag1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);

            pThis.m_pGuiManager.TextSet(his, flag1);
        }

        /// <summary>
        /// flag1 is 1 only when both the selection value and m_bMarkTrimEnabled are nonzero. For
        /// example, selection 1 with mark-trim disabled gives 0.
        /// </summary>
        public static void OnUpdateJumps(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            if (pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID) != 0 && pThis.m_bMarkTrimEnabled != 0)
            {
                flag1 = 1;
            }
            else
            {
                flag1 = 0;
            }

            pThis.m_pGuiManager.TextSet(his, flag1);
        }

        /// <summary>
        /// Uses the same two-condition rule as OnUpdateJumps.
        /// </summary>
        public static void OnUpdateMarkStitches(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            if (pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID) != 0 && pThis.m_bMarkTrimEnabled != 0)
            {
                flag1 = 1;
            }
            else
            {
                flag1 = 0;
            }

            pThis.m_pGuiManager.TextSet(his, flag1);
        }

        public static void OnUpdateColorChange(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            flag1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);

            pThis.m_pGuiManager.TextSet(his, flag1);
        }

        /// <summary>
        /// Toggles bit value 8 of m_nShowMarkTrim and leaves the other bits alone. The if/else
        /// gives the same result as XOR with 8: 12 becomes 4, and 4 becomes 12. Nothing happens
        /// when GetEntitiesState returns null.
        /// </summary>
        public static void OnMarkTrimJumps(CMainFrame pThis)
        {
            CEmbObjectEmbr pObj = pThis.m_pWorkDoc.GetEntitiesState();
            if (pObj != null)
            {
                if ((pObj.m_nShowMarkTrim & 8) != 0)
                {
                    pObj.m_nShowMarkTrim = pObj.m_nShowMarkTrim ^ 8;
                }
                else
                {
                    pObj.m_nShowMarkTrim = pObj.m_nShowMarkTrim | 8;
                }
                CWnd pWnd = pThis.m_pView;
                // A null rectangle invalidates the whole client area, and the final 1 asks for the
                // background to be erased before the next paint.
                InvalidateRect(pWnd.m_hWnd, null, 1);
            }
        }

        /// <summary>
        /// Toggles bit value 4 with XOR, for example 8 to 12 and 12 to 8, then repaints the whole
        /// view.
        /// </summary>
        public static void OnMarkTrimStitches(CMainFrame pThis)
        {
            CEmbObjectEmbr pObj = pThis.m_pWorkDoc.GetEntitiesState();
            if (pObj != null)
            {
                pObj.m_nShowMarkTrim = pObj.m_nShowMarkTrim ^ 4;
                CWnd pWnd = pThis.m_pView;
                InvalidateRect(pWnd.m_hWnd, null, 1);
            }
        }

        /// <summary>
        /// Both typed destroy helpers forward to the same DestroyObList, so entity and tool lists
        /// are torn down the same way.
        /// </summary>
        public static void DestroyEntityList(CEntityObList pList)
        {
            DestroyObList(pList);
        }

        public static void DestroyToolList(CToolObList pList)
        {
            DestroyObList(pList);
        }

        /// <summary>
        /// The third value is the view's data page, and it is used only when right 15 is granted
        /// and a view exists. Either a refused right or a missing view sends zeros.
        /// </summary>
        public static void OnUpdateView(CMainFrame pThis, CCmdUI pCmdUI)
        {
            ATL.CString his;
            int flag1;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            CEmbView pView;
            flag1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);

            CAESApp app = (CAESApp)AfxGetApp();
            if (app.ApplyDataAccessRight(15, 0) == 0)
            {
                pThis.m_pGuiManager.TextSet(his, 0, 0);
            }
            else
            {
                pView = pThis.m_pView;
                if (pView != null)
                {
                    pThis.m_pGuiManager.TextSet(his, flag1, pView.GetDataPage());
                }
                else
                {
                    pThis.m_pGuiManager.TextSet(his, 0, 0);
                }
            }
        }

        /// <summary>
        /// With a view, the three-argument TextSet gets the view's document-attribute value.
        /// Without one, the two-argument overload gets only the selection value.
        /// </summary>
        public static void OnUpdateViewDocAttr(CMainFrame pThis, CCmdUI pCmdUI)
        {
            ATL.CString his;
            int flag1, hh_1;

            CEmbView vw;
            vw = pThis.m_pView;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            flag1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);

            if (vw != null)
            {
                hh_1 = vw.GetDataDocAttr();
                pThis.m_pGuiManager.TextSet(his, flag1, hh_1);
            }
            else
            {
                pThis.m_pGuiManager.TextSet(his, flag1);
            }
        }

        /// <summary>
        /// The shadow value defaults to 0 without a view. In that case the else branch below sends
        /// zeros anyway, so the selection value is used only when a view exists.
        /// </summary>
        public static void OnUpdateShadowPreview(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1;

            CEmbView m;
            m = pThis.m_pView;
            ATL.CString his;
            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            flag1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);
            int hh1;

            if (m != null)
            {
                hh1 = m.GetData_Shadow();
            }
            else
            {
                hh1 = 0;
            }

            if (m != null)
            {
                pThis.m_pGuiManager.TextSet(his, flag1, hh1);
            }
            else
            {
                pThis.m_pGuiManager.TextSet(his, 0, 0);
            }
        }

        /// <summary>
        /// Flips m_bShowShadow the same way OnToggle does, with nonzero becoming 0. Then it
        /// repaints the view, if one exists, so the shadow change shows.
        /// </summary>
        public static void OnViewShadow(CMainFrame pThis)
        {
            int hh_1;
            if (pThis.m_bShowShadow == 0)
            {
                hh_1 = 1;
            }
            else
            {
                hh_1 = 0;
            }
            pThis.m_bShowShadow = hh_1;

            CWnd pWnd = pThis.m_pView;
            if (pWnd != null)
            {
                InvalidateRect(pWnd.m_hWnd, null, 1);
            }
        }

        /// <summary>
        /// Passes m_bShowShadow as set by OnViewShadow.
        /// </summary>
        public static void OnUpdateViewShadow(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1, hh_1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            flag1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);
            hh_1 = pThis.m_bShowShadow;

            pThis.m_pGuiManager.TextSet(his, flag1, hh_1);
        }

        public static void OnUpdateBrowserAppInformation(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1, hh_1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            flag1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);
            hh_1 = pThis.m_bAppInformation;

            pThis.m_pGuiManager.TextSet(his, flag1, hh_1);
        }

        public static void OnUpdateViewRulers(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1, hh_1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            flag1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);
            hh_1 = pThis.m_bShowRulers;

            pThis.m_pGuiManager.TextSet(his, flag1, hh_1);
        }

        /// <summary>
        /// Only acts when a document is open. The state bar, GUI tool, frame tool and the Automatic
        /// pane are switched in that order. The sibling OnFileChange handlers follow the same
        /// sequence with their own state, tool and pane.
        /// </summary>
        public static void OnFileChangeAutomatic(CMainFrame pThis)
        {
            if (pThis.m_pWorkDoc != null)
            {
                pThis.m_pStateBar.SetState(CStateBar.PUNCH_STATE.PUNCH_AUTOMATIC);
                pThis.GuiSetTool(CUIManager.DEVELOP_TP.DEVELOP_AUTOMATIC, CTool.TOOL.TOOL_AUTOMATIC);
                pThis.Sub_SetTool(CTool.TOOL.TOOL_AUTOMATIC, 0, 1);
                pThis.m_wndPaneAutomatic.ShowPane();
            }
        }

        public static void OnFileChangeColumn(CMainFrame pThis)
        {
            if (pThis.m_pWorkDoc != null)
            {
                pThis.m_pStateBar.SetState(CStateBar.PUNCH_STATE.PUNCH_COLUMN);
                pThis.GuiSetTool(CUIManager.DEVELOP_TP.DEVELOP_COLUMN, CTool.TOOL.TOOL_COLUMN);
                pThis.Sub_SetTool(CTool.TOOL.TOOL_COLUMN, 0, 1);
                pThis.m_wndPaneColumn.ShowPane();
            }
        }

        public static void OnFileChangeSatin(CMainFrame pThis)
        {
            if (pThis.m_pWorkDoc != null)
            {
                pThis.m_pStateBar.SetState(CStateBar.PUNCH_STATE.PUNCH_SATIN);
                pThis.GuiSetTool(CUIManager.DEVELOP_TP.DEVELOP_SATIN, CTool.TOOL.TOOL_SATIN);
                pThis.Sub_SetTool(CTool.TOOL.TOOL_SATIN, 0, 1);
                pThis.m_wndPaneSatin.ShowPane();
            }
        }

        public static void OnFileChangeRunningStitch(CMainFrame pThis)
        {
            if (pThis.m_pWorkDoc != null)
            {
                pThis.m_pStateBar.SetState(CStateBar.PUNCH_STATE.PUNCH_RUNNING_STITCH);
                pThis.GuiSetTool(CUIManager.DEVELOP_TP.DEVELOP_RUNNING_STITCH, CTool.TOOL.TOOL_RUNNING_STITCH);
                pThis.Sub_SetTool(CTool.TOOL.TOOL_RUNNING_STITCH, 0, 1);
                pThis.m_wndPaneRunningStitch.ShowPane();
            }
        }

        public static void OnFileChangeColorChange(CMainFrame pThis)
        {
            if (pThis.m_pWorkDoc != null)
            {
                pThis.m_pStateBar.SetState(CStateBar.PUNCH_STATE.PUNCH_COLOR_CHANGE);
                pThis.GuiSetTool(CUIManager.DEVELOP_TP.DEVELOP_COLOR_CHANGE, CTool.TOOL.TOOL_COLOR_CHANGE);
                pThis.Sub_SetTool(CTool.TOOL.TOOL_COLOR_CHANGE, 0, 1);
                pThis.m_wndPaneColorChange.ShowPane();
            }
        }

        public static void OnFileChangeSetting(CMainFrame pThis)
        {
            if (pThis.m_pWorkDoc != null)
            {
                pThis.m_pStateBar.SetState(CStateBar.PUNCH_STATE.PUNCH_SETTING);
                pThis.GuiSetTool(CUIManager.DEVELOP_TP.DEVELOP_SETTING, CTool.TOOL.TOOL_SETTING);
                pThis.Sub_SetTool(CTool.TOOL.TOOL_SETTING, 0, 1);
                pThis.m_wndPaneSetting.ShowPane();
            }
        }

        public static void OnFileChangeBox(CMainFrame pThis)
        {
            if (pThis.m_pWorkDoc != null)
            {
                pThis.m_pStateBar.SetState(CStateBar.PUNCH_STATE.PUNCH_BOX);
                pThis.GuiSetTool(CUIManager.DEVELOP_TP.DEVELOP_BOX, CTool.TOOL.TOOL_BOX);
                pThis.Sub_SetTool(CTool.TOOL.TOOL_BOX, 0, 1);
                pThis.m_wndPaneBox.ShowPane();
            }
        }

        /// <summary>
        /// Uses an early return instead of a wrapping if, with the same four steps.
        /// </summary>
        public static void OnFileChangeColumnList(CMainFrame pThis)
        {
            if (pThis.m_pWorkDoc == null)
            {
                return;
            }
            pThis.m_pStateBar.SetState(CStateBar.PUNCH_STATE.PUNCH_COLUMN_LIST);
            pThis.GuiSetTool(CUIManager.DEVELOP_TP.DEVELOP_COLUMN_LIST, CTool.TOOL.TOOL_COLUMN_LIST);
            pThis.Sub_SetTool(CTool.TOOL.TOOL_COLUMN_LIST, 0, 1);
            pThis.m_wndPaneColumnList.ShowPane();
        }

        /// <summary>
        /// Updates the state bar and tool like its siblings, but shows no pane afterwards.
        /// </summary>
        public static void OnFileChangeSatinList(CMainFrame pThis)
        {
            if (pThis.m_pWorkDoc == null)
            {
                return;
            }

            pThis.m_pStateBar.SetState(CStateBar.PUNCH_STATE.PUNCH_SATIN_LIST);
            pThis.GuiSetTool(CUIManager.DEVELOP_TP.DEVELOP_SATIN_LIST, CTool.TOOL.TOOL_SATIN_OBJEKT_LIST);
            pThis.Sub_SetTool(CTool.TOOL.TOOL_SATIN_OBJEKT_LIST, 0, 1);
        }

        public static void OnUpdateFileSend(CMainFrame pThis, CCmdUI pCmdUI)
        {
        }

        public static void OnFileSend(CMainFrame pThis)
        {
        }

        /// <summary>
        /// Switches to the edit tool only when GetToolActually(1530) returns 0. Otherwise the
        /// current tool is kept.
        /// </summary>
        public static void OnToolHandEdit(CMainFrame pThis)
        {
            if (pThis.m_pWorkState.GetToolActually(1530) == 0)
            {
                pThis.m_pToolManager.SetTool(pThis.m_pView, CTool.TOOL.TOOL_EDIT, 1);
            }
        }

        public static void OnUpdateToolHandDraw(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            flag1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);

            pThis.m_pGuiManager.TextSet(his, flag1);
        }

        /// <summary>
        /// Maps the command ID to m_hCurrentTool. ID 32861 and any unlisted ID leave it unchanged,
        /// so the SetTool call below re-applies the previous tool.
        /// </summary>
        public static void OnToolHandDraw(CMainFrame pThis, uint nId)
        {
            switch (nId)
            {
                case 32857:
                    pThis.m_hCurrentTool = CTool.TOOL.TOOL_STITCH_ELLIPSE;
                    break;

                case 32858:
                    pThis.m_hCurrentTool = CTool.TOOL.TOOL_STITCH;
                    break;

                case 32859:
                    pThis.m_hCurrentTool = CTool.TOOL.TOOL_TEXT_1;
                    break;

                case 32860:
                    pThis.m_hCurrentTool = CTool.TOOL.TOOL_TEXT_2;
                    break;

                case 32861:
                    break;

                case 32862:
                    pThis.m_hCurrentTool = CTool.TOOL.TOOL_LINE;
                    break;

                case 32863:
                    pThis.m_hCurrentTool = CTool.TOOL.TOOL_FRAME;
                    break;
            }

            // ReleaseManager(1) runs on the open document before the new tool is set. Without a
            // document this step is skipped, but SetTool still runs.
            if (pThis.m_pWorkDoc != null)
            {
                pThis.m_pWorkDoc.ReleaseManager(1);
            }

            pThis.m_pToolManager.SetTool(pThis.m_pView, pThis.m_hCurrentTool, 1);
        }

        /// <summary>
        /// ResetView runs first, then UpdateWindow makes the view repaint at once instead of
        /// waiting for the next paint message.
        /// </summary>
        public static void OnViewReset(CMainFrame pThis)
        {
            CEmbView pView;
            pView = pThis.m_pView;
            pThis.m_pToolManager.ResetView(pView);
            pView.UpdateWindow();
        }

        /// <summary>
        /// ID 32822 switches to the interactive zoom-window tool. The other four IDs zoom
        /// immediately through the view's own methods. Unknown IDs do nothing.
        /// </summary>
        public static void OnPageZoom(CMainFrame pThis, uint nId)
        {
            CEmbView pView;
            pView = pThis.m_pView;
            if (pView == null)
            {
                return;
            }

            switch (nId)
            {
                case 32822:
                    pThis.m_pToolManager.SetTool(pView, CTool.TOOL.TOOL_ZOOM_WINDOW, 1);
                    break;

                case 32823:
                    pThis.m_pView.OnZoomIn();
                    break;

                case 32824:
                    pThis.m_pView.OnZoomOut();
                    break;

                case 32825:
                    pThis.m_pView.OnZoomAll();
                    break;

                case 32826:
                    pThis.m_pView.OnZoomDesign();
                    break;
            }
        }

        public static void OnEditCut(CMainFrame pThis)
        {
        }

        public static void OnEditCopy(CMainFrame pThis)
        {
        }

        public static void OnEditPaste(CMainFrame pThis)
        {
        }

        public static void OnEditClear(CMainFrame pThis)
        {
        }

        /// <summary>
        /// Maps the command ID to the hand tool. IDs 1543, 1544, 1548 and any unlisted ID keep the
        /// previous hand tool. ID 33084 sits outside the 1542 to 1554 range but is handled the same
        /// way.
        /// </summary>
        public static void OnToolHand(CMainFrame pThis, uint nId)
        {
            switch (nId)
            {
                case 1542:
                    pThis.m_pDataFunction.m_hHandTool = CTool.HAND.SIZE_H_SELECT;
                    break;
                case 1543:
                case 1544:
                case 1548:
                    break;
                case 1545:
                    pThis.m_pDataFunction.m_hHandTool = CTool.HAND.SIZE_H_RHEOSTAT_ZOOM;
                    break;
                case 1546:
                    pThis.m_pDataFunction.m_hHandTool = CTool.HAND.SIZE_H_SYMBOL_SEL;
                    break;
                case 1547:
                    pThis.m_pDataFunction.m_hHandTool = CTool.HAND.SIZE_H_OBJECT;
                    break;
                case 1549:
                    pThis.m_pDataFunction.m_hHandTool = CTool.HAND.SIZE_H_OPTION;
                    break;
                case 1550:
                    pThis.m_pDataFunction.m_hHandTool = CTool.HAND.SIZE_H_OPTION_WIN;
                    break;
                case 1551:
                    pThis.m_pDataFunction.m_hHandTool = CTool.HAND.SIZE_H_COORD_WIN;
                    break;
                case 1552:
                    pThis.m_pDataFunction.m_hHandTool = CTool.HAND.SIZE_H_RHEOSTAT_KOMM;
                    break;
                case 1553:
                    pThis.m_pDataFunction.m_hHandTool = CTool.HAND.SIZE_H_OTHER_INFO_WIN;
                    break;
                case 33084:
                    pThis.m_pDataFunction.m_hHandTool = CTool.HAND.SIZE_H_TRIM_MARK;
                    break;
                case 1554:
                    pThis.m_pDataFunction.m_hHandTool = CTool.HAND.SIZE_H_COLOR_WIN;
                    break;
            }

            // The hand tool is stored even without a document. Sub_Set_H applies it only when one
            // is open.
            if (pThis.m_pWorkDoc != null)
            {
                CDataFunction.Sub_Set_H(pThis.m_pWorkDoc, pThis.m_pDataFunction, 0);
            }
        }

        public static void OnUpdateTextInsert(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            flag1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);

            pThis.m_pGuiManager.TextSet(his, flag1);
        }

        /// <summary>
        /// Follows the same path as OnToolHand with the fixed text hand tool, so the value is kept
        /// even when no document is open.
        /// </summary>
        public static void OnTextInsert(CMainFrame pThis)
        {
            pThis.m_pDataFunction.m_hHandTool = CTool.HAND.SIZE_H_TEXT;
            if (pThis.m_pWorkDoc != null)
            {
                CDataFunction.Sub_Set_H(pThis.m_pWorkDoc, pThis.m_pDataFunction, 0);
            }
        }

        public static void OnUpdateViewCommand(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            flag1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);

            pThis.m_pGuiManager.TextSet(his, flag1);
        }

        /// <summary>
        /// Passes the menu ID straight through as the command code, cast from uint to int.
        /// </summary>
        public static void OnViewCommand(CMainFrame pThis, uint nId)
        {
            pThis.m_pToolManager.ExecuteCommand(pThis.m_pView, (int)nId);
        }

        public static void OnUpdateHelpSupport(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            flag1 = pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID);

            pThis.m_pGuiManager.TextSet(his, flag1);
        }

        public static void OnHelpSupport(CMainFrame pThis)
        {
            HelpSupportShow();
        }

        /// <summary>
        /// flag2 is 1 when rand() returns less than s_nAccessCheckLimit, and it is passed as the
        /// second argument of the right-15 check. The export entry gets 1 only when that check and
        /// the selection value are both nonzero.
        /// </summary>
        public static void OnUpdatePngExport(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1, flag2, hh_1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            if (rand() < s_nAccessCheckLimit)
            {
                flag2 = 1;
            }
            else
            {
                flag2 = 0;
            }

            hh_1 = ((CAESApp)AfxGetApp()).ApplyDataAccessRight(15, flag2);

            if (hh_1 != 0 && pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID) != 0)
            {
                flag1 = 1;
            }
            else
            {
                flag1 = 0;
            }

            pThis.m_pGuiManager.TextSet(his, flag1, 0);
        }

        public static void OnPngExport(CMainFrame pThis)
        {
            pThis.ExportPng();
        }

        public static void OnBmpExport(CMainFrame pThis)
        {
            pThis.ExportBmp();
        }

        /// <summary>
        /// Follows the same rule as OnUpdatePngExport, but the right is checked before the
        /// information string is fetched, and the two-argument TextSet is used.
        /// </summary>
        public static void OnUpdateBmpExport(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1, flag2, hh_1;

            if (rand() < s_nAccessCheckLimit)
            {
                flag2 = 1;
            }
            else
            {
                flag2 = 0;
            }

            ATL.CString his;
            hh_1 = ((CAESApp)AfxGetApp()).ApplyDataAccessRight(15, flag2);
            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            if (hh_1 != 0 && pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID) != 0)
            {
                flag1 = 1;
            }
            else
            {
                flag1 = 0;
            }

            pThis.m_pGuiManager.TextSet(his, flag1);
        }

        /// <summary>
        /// Also needs an open document. The rights check still runs first, even when m_pWorkDoc is
        /// null.
        /// </summary>
        public static void OnUpdateFileExport(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1, flag2, hh_1;
            CEmbDoc doc;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            if (rand() < s_nAccessCheckLimit)
            {
                flag2 = 1;
            }
            else
            {
                flag2 = 0;
            }

            hh_1 = ((CAESApp)AfxGetApp()).ApplyDataAccessRight(15, flag2);
            doc = pThis.m_pWorkDoc;

            if (doc != null && hh_1 != 0 && pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID) != 0)
            {
                flag1 = 1;
            }
            else
            {
                flag1 = 0;
            }

            pThis.m_pGuiManager.TextSet(his, flag1, 0);
        }

        /// <summary>
        /// Follows the same random second argument and two-way rule as the other export updates,
        /// but checks access right 25.
        /// </summary>
        public static void OnUpdateUsbExport(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1, flag2, hh_1;

            if (rand() < s_nAccessCheckLimit)
            {
                flag2 = 1;
            }
            else
            {
                flag2 = 0;
            }

            ATL.CString his;
            hh_1 = ((CAESApp)AfxGetApp()).ApplyDataAccessRight(25, flag2);
            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            if (hh_1 != 0 && pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID) != 0)
            {
                flag1 = 1;
            }
            else
            {
                flag1 = 0;
            }

            pThis.m_pGuiManager.TextSet(his, flag1);
        }

        public static void OnUsbExport(CMainFrame pThis)
        {
            pThis.IconListAction(CEmbIconList.ACTION.ACTION_EXPORT_USB);
        }

        /// <summary>
        /// The icon-list open, insert and delete updates all check access right 24. The export
        /// update checks right 15.
        /// </summary>
        public static void OnUpdateIconListOpen(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1, flag2, hh_1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            if (rand() < s_nAccessCheckLimit)
            {
                flag2 = 1;
            }
            else
            {
                flag2 = 0;
            }

            hh_1 = ((CAESApp)AfxGetApp()).ApplyDataAccessRight(24, flag2);

            if (hh_1 != 0 && pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID) != 0)
            {
                flag1 = 1;
            }
            else
            {
                flag1 = 0;
            }

            pThis.m_pGuiManager.TextSet(his, flag1, 0);
        }

        public static void OnIconListOpen(CMainFrame pThis)
        {
            pThis.IconListAction(CEmbIconList.ACTION.ACTION_OPEN);
        }

        public static void OnIconListInsert(CMainFrame pThis)
        {
            pThis.IconListAction(CEmbIconList.ACTION.ACTION_INSERT);
        }

        /// <summary>
        /// Adds an open document as a third condition. It is tested last, after the rights call and
        /// the selection check.
        /// </summary>
        public static void OnUpdateIconListInsert(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1, flag2, hh_1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            if (rand() < s_nAccessCheckLimit)
            {
                flag2 = 1;
            }
            else
            {
                flag2 = 0;
            }

            hh_1 = ((CAESApp)AfxGetApp()).ApplyDataAccessRight(24, flag2);

            if (hh_1 != 0 && pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID) != 0 && pThis.m_pWorkDoc != null)
            {
                flag1 = 1;
            }
            else
            {
                flag1 = 0;
            }

            pThis.m_pGuiManager.TextSet(his, flag1, 0);
        }

        public static void OnIconListDelete(CMainFrame pThis)
        {
            pThis.IconListAction(CEmbIconList.ACTION.ACTION_DELETE);
        }

        public static void OnUpdateIconListDelete(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1, flag2, hh_1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            if (rand() < s_nAccessCheckLimit)
            {
                flag2 = 1;
            }
            else
            {
                flag2 = 0;
            }

            hh_1 = ((CAESApp)AfxGetApp()).ApplyDataAccessRight(24, flag2);

            if (hh_1 != 0 && pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID) != 0)
            {
                flag1 = 1;
            }
            else
            {
                flag1 = 0;
            }

            pThis.m_pGuiManager.TextSet(his, flag1, 0);
        }

        public static void OnUpdateIconListExport(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int flag1, flag2, hh_1;
            ATL.CString his;

            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            if (rand() < s_nAccessCheckLimit)
            {
                flag2 = 1;
            }
            else
            {
                flag2 = 0;
            }

            hh_1 = ((CAESApp)AfxGetApp()).ApplyDataAccessRight(15, flag2);

            if (hh_1 != 0 && pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID) != 0)
            {
                flag1 = 1;
            }
            else
            {
                flag1 = 0;
            }

            pThis.m_pGuiManager.TextSet(his, flag1, 0);
        }

        /// <summary>
        /// Stops the data flow first, then flushes and deletes the transfer list only when it still
        /// holds entries. An empty list (hh_1 = 1) is left untouched. GetTransferList is called
        /// again for each step instead of reusing pList.
        /// </summary>
        public static void OnDataFlowStop(CMainFrame pThis)
        {
            pThis.m_DataFlowManager.Stop();

            CObList pList = GetTransferList();
            int hh_1;
            if (pList.m_nCount == 0)
            {
                hh_1 = 1;
            }
            else
            {
                hh_1 = 0;
            }

            if (hh_1 == 0)
            {
                FlushTransferList(GetTransferList());
                DeleteTransferList(GetTransferList());
            }
        }

        /// <summary>
        /// The base frame handles the preview switch first. The GUI is restored only when leaving
        /// preview (bPreview 0), after the base has finished.
        /// </summary>
        public static void OnSetPreviewMode(CMainFrame pThis, int bPreview, CPrintPreviewState pState)
        {
            CMDIFrameWndEx.OnSetPreviewMode(pThis, bPreview, pState);
            if (bPreview == 0)
            {
                pThis.RestoreGuiAfterPreview();
            }
        }

        /// <summary>
        /// Uses pEmbDoc when given and otherwise falls back to the work document. The first four
        /// panes are hidden unconditionally. The last four are hidden only if their window handle
        /// exists, meaning the pane window has been created.
        /// </summary>
        public static void DevelopPanesClose(CMainFrame pThis, int RemoveData, CEmbDoc pEmbDoc)
        {
            CEmbDoc doc;
            if (pEmbDoc != null)
            {
                doc = pEmbDoc;
            }
            else
            {
                doc = pThis.m_pWorkDoc;
            }

            pThis.m_wndPaneAutomatic.HidePane();
            pThis.m_wndPaneColumn.HidePane();
            pThis.m_wndPaneSatin.HidePane();
            pThis.m_wndPaneRunningStitch.HidePane();

            if (pThis.m_wndPaneColorChange.m_hWnd != IntPtr.Zero)
            {
                pThis.m_wndPaneColorChange.HidePane();
            }
            if (pThis.m_wndPaneSetting.m_hWnd != IntPtr.Zero)
            {
                pThis.m_wndPaneSetting.HidePane();
            }
            if (pThis.m_wndPaneBox.m_hWnd != IntPtr.Zero)
            {
                pThis.m_wndPaneBox.HidePane();
            }
            if (pThis.m_wndPaneColumnList.m_hWnd != IntPtr.Zero)
            {
                pThis.m_wndPaneColumnList.HidePane();
            }

            // Entities are removed only when RemoveData is exactly 1 and a document was found.
            // Other nonzero values just hide the panes.
            if (RemoveData == 1 && doc != null)
            {
                doc.m_pEntityManager.RemoveAllEntities();
            }
        }

        /// <summary>
        /// Guarded by the view rather than the document, unlike the other OnFileChange handlers. It
        /// changes the state bar and tool but shows no pane.
        /// </summary>
        public static void OnFileChangeManual(CMainFrame pThis)
        {
            CEmbView pView;
            pView = pThis.m_pView;
            if (pView == null)
            {
                return;
            }

            pThis.m_pStateBar.SetState(CStateBar.PUNCH_STATE.PUNCH_MANUAL);
            pThis.GuiSetTool(CUIManager.DEVELOP_TP.DEVELOP_MANUAL, CTool.TOOL.TOOL_MANUAL);
            pThis.Sub_SetTool(CTool.TOOL.TOOL_MANUAL, 0, 1);
        }

        /// <summary>
        /// Forwards the string and the three pointers unchanged to the text pane and returns its
        /// result. Callers must supply valid pointers for the pane to use.
        /// </summary>
        public static unsafe int ActionTextAutomat(CMainFrame pThis, ATL.CString pString, int* pSize, int* pMode, float* pCharsSpace)
        {
            int flag1 = pThis.m_wndPaneText.GetActionTextAutomat(pString, pSize, pMode, pCharsSpace);
            return flag1;
        }

        /// <summary>
        /// The access right is queried only when the selection value is nonzero. Otherwise hh_1
        /// stays 0. The raw return of right 37 is passed on as it is, not reduced to 0 or 1 as in
        /// the export updates.
        /// </summary>
        public static void OnUpdateFileImport(CMainFrame pThis, CCmdUI pCmdUI)
        {
            int hh_1 = 0;

            if (pThis.m_pWorkState.GetSelectEntities(pCmdUI.m_nID) != 0)
            {
                CAESApp app = (CAESApp)AfxGetApp();
                hh_1 = app.ApplyDataAccessRight(37, 0);
            }

            ATL.CString his;
            his = pThis.m_pGuiManager.GetInformation(pCmdUI.m_nID);

            pThis.m_pGuiManager.TextSet(his, hh_1);
        }
    }
}
