/*
 * Presents a menu of nine video display formats, built once from a template item, and highlights
 * the one that matches a rotate/dimension/transcoding triple. When the user picks an item, the
 * panel turns that format back into a triple and hands it to the Format callback. InitView creates
 * the items on its first call and reselects the matching item on every call, using the manager's
 * GetFormatType. Picking an item and pressing back both hide the panel and send the same
 * notification. currentFormatType is written by SetItemsState and read by OnItemClick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using VRStandardAssets.Utils;
using UnityEngine.UI;

namespace WelriRex
{
    public class YKVideoFormatPanel : MonoBehaviour
    {

        /// <summary>
        /// The current format type.
        /// </summary>
        GalnetixLocalVideosManager.FormatType currentFormatType;

        /// <summary>
        /// The format item prefab.
        /// </summary>
        public YKVideoFormatItem itemPrefab;

        /// <summary>
        /// Format items.
        /// </summary>
        IList<YKVideoFormatItem> FormatItems = new List<YKVideoFormatItem>();

        /// <summary>
        /// The button back.
        /// </summary>
        public VRInteractiveItem btnBack;

        /// <summary>
        /// The list background.
        /// </summary>
        public Image ListBackground;

        /// <summary>
        /// Determines whether this instance is init.
        /// </summary>
        private bool isInit;

        /// <summary>
        /// When click the format item to format video.
        /// </summary>
        public Action<int, int, int> Format;

        /// <summary>
        /// Back function.
        /// </summary>
        public Action OnBack;

        /// <summary>
        /// Registers the back button click.
        /// </summary>
        void Awake()
        {
            // Subscribed once in Awake, so the handler lives as long as this component. OnBack
            // runs first, then the notification is sent, then the panel hides.
            btnBack.OnClick += () =>
            {
                if (OnBack != null)
                {
                    OnBack();
                }
                ApplicationFacade.Instance.SendNotification("SHOW_CONTROL_PANEL_WHEN_LOCAL_TYPE_HIDE");
                HideView();
            };
        }

        // Use this for initialization
        void Start()
        {

        }

        /// <summary>
        /// Shows the view.
        /// </summary>
        public void ShowView()
        {
            this.gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides the view.
        /// </summary>
        public void HideView()
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Inits the view.
        /// </summary>
        /// <param name="rotate">Rotate.</param>
        /// <param name="dimension">Dimension.</param>
        /// <param name="transcoding">Transcoding.</param>
        public void InitView(int rotate, int dimension, int transcoding)
        {
            // isInit stops repeated InitView calls from creating a second set of items. Later
            // calls only refresh which item is selected.
            if (!isInit)
            {
                if (itemPrefab != null)
                {
                    // The prefab stays in the hierarchy, and its parent is where clones are
                    // placed, so it is hidden to keep it from showing as an extra entry.
                    itemPrefab.gameObject.SetActive(false);
                }
                FormatItems.Clear();
                // The order of this list sets the order in which items are created under the
                // shared parent. It holds three groups (plain, _3D_UD, _3D_LR), each ordered
                // PANEL, PARAMA_180, PARAMA.
                List<GalnetixLocalVideosManager.FormatType> formats = new List<GalnetixLocalVideosManager.FormatType>();
                formats.Add(GalnetixLocalVideosManager.FormatType.PANEL);
                formats.Add(GalnetixLocalVideosManager.FormatType.PARAMA_180);
                formats.Add(GalnetixLocalVideosManager.FormatType.PARAMA);

                formats.Add(GalnetixLocalVideosManager.FormatType.PANEL_3D_UD);
                formats.Add(GalnetixLocalVideosManager.FormatType.PARAMA_180_3D_UD);
                formats.Add(GalnetixLocalVideosManager.FormatType.PARAMA_3D_UD);

                formats.Add(GalnetixLocalVideosManager.FormatType.PANEL_3D_LR);
                formats.Add(GalnetixLocalVideosManager.FormatType.PARAMA_180_3D_LR);
                formats.Add(GalnetixLocalVideosManager.FormatType.PARAMA_3D_LR);
                for (int i = 0; i < formats.Count; i++)
                {
                    YKVideoFormatItem item = CreateItem();
                    item.SetItemType(formats[i]);
                    FormatItems.Add(item);
                }
                isInit = true;
            }

            // Runs on every call, not just the first, so the highlight follows the triple passed
            // in each time.
            GalnetixLocalVideosManager.FormatType formatType = GalnetixLocalVideosManager.Instance.GetFormatType(rotate, dimension, transcoding);
            SetItemsState(formatType);
        }

        /// <summary>
        /// Sets the state of the items.
        /// </summary>
        /// <param name="type">Type.</param>
        void SetItemsState(GalnetixLocalVideosManager.FormatType type)
        {
            // Remembered so that OnItemClick can skip reselecting when the same format is picked
            // again.
            currentFormatType = type;
            foreach (YKVideoFormatItem item in FormatItems)
            {
                // If type matches one of the nine items, exactly one item is selected. If the
                // manager returns a type outside the list, every item ends up unselected.
                if (item.itemType == type)
                {
                    item.SetSelected();
                }
                else
                {
                    item.SetUnSelected();
                }
            }
        }

        /// <summary>
        /// Creates the item.
        /// </summary>
        /// <returns>The item.</returns>
        YKVideoFormatItem CreateItem()
        {
            // The clone goes under the template's parent. SetParent keeps world values by default,
            // so scale and position are reset to local defaults afterwards.
            YKVideoFormatItem item = UnityEngine.Object.Instantiate<YKVideoFormatItem>(itemPrefab);
            item.transform.SetParent(itemPrefab.transform.parent);
            item.gameObject.SetActive(true);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.transform.localRotation = new Quaternion(0, 0, 0, 0);
            // This links each item's click back to this panel, which is how a chosen format
            // reaches the Format callback.
            item.OnClick += OnItemClick;
            return item;
        }

        /// <summary>
        /// Raises the item click event.
        /// </summary>
        /// <param name="type">Type.</param>
        void OnItemClick(GalnetixLocalVideosManager.FormatType type)
        {
            // With no Format listener, a click does nothing at all: the panel stays open and the
            // selection is unchanged.
            if (Format == null)
            {
                return;
            }
            int rotate, dimension, transcoding;
            // dimension is 1 for plain, 2 for _3D_UD and 3 for _3D_LR. transcoding is 3 for the
            // PANEL family, 1 for PARAMA and 2 for PARAMA_180. rotate is 2 only for the PARAMA_180
            // family. For example, PARAMA_3D_LR gives (0, 3, 1). Any other type falls back to the
            // PANEL values (0, 1, 3).
            switch (type)
            {
                case GalnetixLocalVideosManager.FormatType.PANEL:
                    rotate = 0;
                    dimension = 1;
                    transcoding = 3;
                    break;
                case GalnetixLocalVideosManager.FormatType.PANEL_3D_UD:
                    rotate = 0;
                    dimension = 2;
                    transcoding = 3;
                    break;
                case GalnetixLocalVideosManager.FormatType.PANEL_3D_LR:
                    rotate = 0;
                    dimension = 3;
                    transcoding = 3;
                    break;

                case GalnetixLocalVideosManager.FormatType.PARAMA:
                    rotate = 0;
                    dimension = 1;
                    transcoding = 1;
                    break;
                case GalnetixLocalVideosManager.FormatType.PARAMA_3D_UD:
                    rotate = 0;
                    dimension = 2;
                    transcoding = 1;
                    break;
                case GalnetixLocalVideosManager.FormatType.PARAMA_3D_LR:
                    rotate = 0;
                    dimension = 3;
                    transcoding = 1;
                    break;

                case GalnetixLocalVideosManager.FormatType.PARAMA_180:
                    rotate = 2;
                    dimension = 1;
                    transcoding = 2;
                    break;
                case GalnetixLocalVideosManager.FormatType.PARAMA_180_3D_UD:
                    rotate = 2;
                    dimension = 2;
                    transcoding = 2;
                    break;
                case GalnetixLocalVideosManager.FormatType.PARAMA_180_3D_LR:
                    rotate = 2;
                    dimension = 3;
                    transcoding = 2;
                    break;
                default:
                    rotate = 0;
                    dimension = 1;
                    transcoding = 3;
                    break;
            }

            if (Format != null)
            {
                Format(rotate, dimension, transcoding);
            }
            // Reselection runs only when the format changed, which keeps currentFormatType in step
            // with the highlighted item.
            if (type != currentFormatType)
            {
                SetItemsState(type);
            }
            // Here the panel hides before the notification is sent, which is the reverse of the
            // order used by the back button handler.
            HideView();
            ApplicationFacade.Instance.SendNotification("SHOW_CONTROL_PANEL_WHEN_LOCAL_TYPE_HIDE");
        }
    }
}
