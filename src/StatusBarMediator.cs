/*
 * Wraps a status bar panel as a mediator registered under a fixed name, exposing only show and
 * hide calls that pass straight to the panel.
 */
using System.Net.Cache;
using System.Net.Security;

using UnityEngine;

using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class StatusBarMediator : Mediator, IMediator
{
    public new const string NAME = "StatusBarMediator";

    public StatusBarMediator(StatusBarPanel ViewComponent)
        : base(StatusBarMediator.NAME , ViewComponent)
	{
    }

    private StatusBarPanel View
    {
        get { return (StatusBarPanel)ViewComponent; }
    }

    public void ShowView()
    {
        View.ShowView();
    }

    public void HideView()
    {
        View.HideView();
    }
}
