/*
 * A gaze-driven category tab. Start hooks the VRInteractiveItem events. Hovering swaps in
 * HoverImg, moves the item 0.1 toward -Z and enlarges its collider, and leaving undoes all three.
 * A click stores ItemId in CategoryListPanel.BeSelectedID, plays a press animation when the item
 * is not selected, and raises OnClick. SetSelected and SetUnselected track CurrentStatus and the
 * data's ClickItemNumber, and UpdateData always leaves the item unselected.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using DG.Tweening;
using LorsaNex;


namespace WelriRex{
    public class YKCategoryItem  : YKUIParent
    {
        public VRInteractiveItem YKButton;

        public Image ImageWordBg;
        public Sprite NormalImg;
        public Sprite HoverImg;

        public Text YKText;
        public int ItemId;

        public enum Status { Select = 0, UnSelect, SlideSelect, SlideBorderFirst, SlideBorderSecond };
        private Status CurrentStatus;

        public ContentItemVO categoryData;

        public BoxCollider boxCollider;


        public System.Action OnClick;
        public System.Action OnOver;
        public System.Action OnOut;

        void Awake()
        {
            // The collider size is captured before any hover enlarges it, and Item_OnOut restores
            // it.
            colliderSize = boxCollider.size;
	    }

	    // Use this for initialization
	    void Start () {
            // Start replaces any YKButton assigned in the inspector with the VRInteractiveItem on
            // this object.
            YKButton = GetComponent<VRInteractiveItem>();
            YKButton.OnClick += Item_OnClick;
            YKButton.OnOver += Item_OnOver;
            YKButton.OnOut += Item_OnOut;

        }
        DG.Tweening.Tweener t;
        private float normalPositionZ;
        private float hoverPositionZ;
        private float clickPositionZ;
        private bool isFirstOver = false;

        private Vector3 colliderSize;

        private void Item_OnClick()
        {
            CategoryListPanel.BeSelectedID = ItemId;

            if (CurrentStatus != Status.Select)
            {
                // The press moves to clickPositionZ and back to normalPositionZ at 0.1 s each.
                // Example: with a rest z of 0, hover goes to -0.1 and press to -0.2.
                gameObject.transform.DOLocalMoveZ(clickPositionZ, 0.1f).OnComplete(() =>
                {
                    transform.DOLocalMoveZ(normalPositionZ, 0.1f);
                });
            }

            if (OnClick != null)
                OnClick();
        }
        /// <summary>
        /// Raises OnClick without setting BeSelectedID or animating.
        /// </summary>
        public void Item_Selected()
        {
            if (OnClick != null)
                OnClick();
        }


        void Item_OnOver()
        {
            if (OnOver != null) OnOver();

            if (CurrentStatus != Status.Select)
            {

                ImageWordBg.GetComponent<Image>().sprite = HoverImg;


                // The rest z is recorded only on the first hover, so a hover that begins mid-move
                // does not shift the rest position.
                if(!isFirstOver){
                    normalPositionZ = gameObject.transform.localPosition.z;
                    isFirstOver = true;
                }
                hoverPositionZ = normalPositionZ - 0.1f;
                clickPositionZ = hoverPositionZ - 0.1f;

                gameObject.transform.DOLocalMoveZ(hoverPositionZ, 0.1f);

                // Example: a 1 x 0.5 collider becomes 1.1 x 0.6 while hovered; depth is unchanged.
                Vector3 size = new Vector3(colliderSize.x + 0.1f, colliderSize.y + 0.1f, colliderSize.z);
                boxCollider.size = size;
                
            }
        }

        void Item_OnOut()
        {
            if (CurrentStatus != Status.Select)
            {
                ImageWordBg.GetComponent<Image>().sprite = NormalImg;
            }

            if (OnOut != null) OnOut();
            // The move back and the collider reset happen even when the item is selected.
            gameObject.transform.DOLocalMoveZ(normalPositionZ, 0.1f);
            boxCollider.size = colliderSize;
        }

        public void UpdateData(ContentItemVO data, int itemId)
        {
            this.ItemId = itemId;
            categoryData = data;
            YKText.text = data.name;

            SetUnselected();
        }

        public void SetSelected()
        {
            // ClickItemNumber counts every call, including calls while already selected;
            // SetUnselected resets it to 0.
            categoryData.ClickItemNumber++;
            if (CurrentStatus == Status.Select) return;
          
            CurrentStatus = Status.Select;
            ImageWordBg.GetComponent<Image>().sprite = HoverImg;
        }

        public void SetUnselected()
        {
            categoryData.ClickItemNumber = 0;
            if (CurrentStatus == Status.UnSelect) return;
            t.Complete();
            CurrentStatus = Status.UnSelect;
            ImageWordBg.GetComponent<Image>().sprite = NormalImg;
        }

        public void EnableCOllider()
        {
            boxCollider.enabled = false;
        }

        public void DisableCollider()
        {
            boxCollider.enabled = true;

        }

    }
}
