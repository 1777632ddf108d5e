/*
 * Wraps an EmpityPanel view in a PureMVC mediator registered under a fixed name. Callers use it to
 * show or hide the panel, or to switch which empty state it displays by a type number.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System;

namespace WelriRex
{
    public class EmpityPanelMediator : Mediator, IMediator
    {
        public new const string NAME = "EmpityPanelMediator";
        public Action OnBack;

        private EmpityPanel _empityPanel;
        private  SubPanel _subPanel;
        public EmpityPanelMediator(EmpityPanel empityPanelView) : base(NAME, empityPanelView) {
            _empityPanel = empityPanelView;
        }

        private EmpityPanel ViewEmpityPanel {
            get {
                return _empityPanel;
            }
        }

        private void OnReturnDisplay()
        {
            HideView();
        }

        public void ShowView()
        {
            ViewEmpityPanel.Show();
        }

        public void HideView()
        {
            ViewEmpityPanel.Hide();
        }
      
        /// <summary>
        /// The type value goes straight to SwitchHistoryLocalEmpity with no range check.
        /// </summary>
        public void showSingleDefalult(int type)
        {
                ViewEmpityPanel.SwitchHistoryLocalEmpity(type);
        }
    }
}
