/*
 * Mediates the album header panel on the sub-list page. It sets the album title, shows and hides
 * the panel, and forwards the panel's back event to OnPageBack. It lists no notification
 * interests, so HandleNotification only logs an error if it is ever called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace WelriRex
{
    public class AlbumMediator : Mediator, IMediator
    {
        public new const string NAME = "AlbumMediator";
        public Action OnPageBack;

        private CardListProxy menuProxy;
        private CardListPanel _cardPanel;
        private SubAlbumPanel _albumPanel;
        

        public AlbumMediator(CardListPanel cardlistView, SubAlbumPanel albumView) : base(NAME, albumView)
        {
            _cardPanel = cardlistView;
            _albumPanel = albumView;
            // OnPageBack is checked when back fires, not when this lambda is attached. Subscribers
            // added later, such as PageSubCardList in Init, still receive the event; with none,
            // back does nothing.
            _albumPanel.OnBack += () =>
            {
                if (OnPageBack != null)
                {
                    OnPageBack();
                }
            };
        }

        private CardListPanel ViewCardPanel
        {
            get
            {
                return _cardPanel;
            }
        }

        private SubAlbumPanel ViewAlbumPanel
        {
            get
            {
                return _albumPanel;
            }
        }

        public void RefreshCategoryData(ContentItemVO data)
        {
            if (data != null)
            {
                // Null data leaves the title unchanged. The title comes from the item's inner data
                // name, not from the item itself.
                ViewAlbumPanel.SetTitle(data.data.name);
            }
        }

        public void ShowAlbumPanel()
        {
            ViewAlbumPanel.Show();
        }

        public void HideAlbumPanel()
        {
            ViewAlbumPanel.Hide();
        }

        public override void OnRegister()
        {
            base.OnRegister();
            menuProxy = Facade.RetrieveProxy(CardListProxy.NAME) as CardListProxy;
            // The panel starts hidden at registration and stays hidden until PageSubCardList calls
            // ShowAlbumPanel.
            ViewAlbumPanel.Hide();
        }

        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                IList<string> notes = new List<string>();
                return notes;
            }
        }


        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                default:                   
                    Debug.LogError("AlbumMediator.HandleNotification no case " + note.Name);
                    break;
            }
        }
    }
}
