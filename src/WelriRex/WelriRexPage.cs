using System;
using System.Collections.Generic;

namespace WelriRex
{
    /// <summary>
    /// Base of the pages and the page stack behind them. One instance is made per page type, and
    /// its Init runs once, when the page first comes on top. A Normal page joins the back stack:
    /// HideOther hides the pages below it, NeedBack leaves them shown. A PopUp page is
    /// shown over the stack and never joins it, so it is never the top page.
    /// A page that comes on top is activated, then refreshed; a page uncovered by a close is
    /// activated and refreshed again if it had been hidden.
    /// </summary>
    public class WelriRexPage
    {
        public enum UIType
        {
            Normal,
            PopUp,
        }

        public enum UIMode
        {
            HideOther,
            NeedBack,
            NoNeedBack,
        }

        public enum InputEvent
        {
            SlideUp,
            SlideDown,
            SlideLeft,
            SlideRight,
            SingleTapAndNothingClick,
            DoubleTapAndNothingClick,
        }

        private static readonly Dictionary<Type, WelriRexPage> _pages = new Dictionary<Type, WelriRexPage>();
        private static readonly List<WelriRexPage> _stack = new List<WelriRexPage>();

        private readonly UIType _type;
        private readonly UIMode _mode;
        private bool _inited;
        private bool _shown;

        protected WelriRexPage(UIType type, UIMode mode)
        {
            _type = type;
            _mode = mode;
        }

        protected WelriRexIntent Intent { get; private set; }

        public virtual void Init()
        {
        }

        public virtual void Refresh()
        {
        }

        public virtual void Active()
        {
            _shown = true;
        }

        public virtual void Hide()
        {
            _shown = false;
        }

        public virtual void OnInputBack()
        {
        }

        public virtual void OnInputEvent(InputEvent eventType)
        {
        }

        public static void ShowPage<T>() where T : WelriRexPage, new()
        {
            ShowPage<T>(null);
        }

        /// <summary>
        /// Brings T on top with the intent. A page already in the stack is not stacked twice: the
        /// pages above it are closed first.
        /// </summary>
        public static void ShowPage<T>(WelriRexIntent intent) where T : WelriRexPage, new()
        {
            WelriRexPage page = GetPage<T>();
            page.Intent = intent;
            if (page._type == UIType.PopUp)
            {
                Open(page);
                return;
            }
            int index = _stack.IndexOf(page);
            if (index >= 0)
            {
                while (_stack.Count > index + 1)
                {
                    Remove(_stack[_stack.Count - 1]);
                }
                Open(page);
                return;
            }
            if (page._mode == UIMode.HideOther)
            {
                foreach (WelriRexPage below in _stack.ToArray())
                {
                    HideIfShown(below);
                }
            }
            _stack.Add(page);
            Open(page);
        }

        /// <summary>
        /// Puts T in the place of the top page: the top page is hidden and leaves the stack.
        /// </summary>
        public static void ExchangePage<T>(WelriRexIntent intent) where T : WelriRexPage, new()
        {
            WelriRexPage page = GetPage<T>();
            if (_stack.Count > 0 && _stack[_stack.Count - 1] != page)
            {
                Remove(_stack[_stack.Count - 1]);
            }
            ShowPage<T>(intent);
        }

        /// <summary>
        /// Closes the top page and shows again the page it uncovers.
        /// </summary>
        public static void ClosePage()
        {
            if (_stack.Count == 0)
            {
                return;
            }
            Remove(_stack[_stack.Count - 1]);
            Uncover();
        }

        public static void ClosePage<T>() where T : WelriRexPage
        {
            WelriRexPage page;
            if (!_pages.TryGetValue(typeof(T), out page) || !_stack.Contains(page))
            {
                return;
            }
            bool wasTop = _stack[_stack.Count - 1] == page;
            Remove(page);
            if (wasTop)
            {
                Uncover();
            }
        }

        /// <summary>
        /// Closes the playback pages on top (the player and the lock over it).
        /// </summary>
        public static void ClosePlayScene()
        {
            bool closed = false;
            while (IsTopPage<PageLockScreen>() || IsTopPage<PagePlayVideo>())
            {
                Remove(_stack[_stack.Count - 1]);
                closed = true;
            }
            if (closed)
            {
                Uncover();
            }
        }

        public static bool IsTopPage<T>() where T : WelriRexPage
        {
            return _stack.Count > 0 && _stack[_stack.Count - 1].GetType() == typeof(T);
        }

        public static void TriggerOnInputBack()
        {
            if (_stack.Count > 0)
            {
                _stack[_stack.Count - 1].OnInputBack();
            }
        }

        public static void TriggerOnInputEvent(InputEvent e)
        {
            if (_stack.Count > 0)
            {
                _stack[_stack.Count - 1].OnInputEvent(e);
            }
        }

        private static WelriRexPage GetPage<T>() where T : WelriRexPage, new()
        {
            WelriRexPage page;
            if (!_pages.TryGetValue(typeof(T), out page))
            {
                page = new T();
                _pages[typeof(T)] = page;
            }
            return page;
        }

        /// <summary>
        /// Init once (the page is already on top, as the pages' Init expects), then Active when
        /// hidden, then Refresh.
        /// </summary>
        private static void Open(WelriRexPage page)
        {
            if (!page._inited)
            {
                page._inited = true;
                page.Init();
            }
            if (!page._shown)
            {
                page.Active();
            }
            page.Refresh();
        }

        private static void Remove(WelriRexPage page)
        {
            _stack.Remove(page);
            HideIfShown(page);
        }

        private static void HideIfShown(WelriRexPage page)
        {
            if (page._shown)
            {
                page.Hide();
            }
        }

        /// <summary>
        /// Shows again, from the bottom up, the pages that the closed page had hidden: the top page
        /// and those below it down to the first page that hides the others.
        /// </summary>
        private static void Uncover()
        {
            int first = _stack.Count - 1;
            while (first > 0 && _stack[first]._mode != UIMode.HideOther)
            {
                first--;
            }
            for (int i = Math.Max(first, 0); i < _stack.Count; i++)
            {
                WelriRexPage page = _stack[i];
                if (!page._shown)
                {
                    page.Active();
                    page.Refresh();
                }
            }
        }
    }
}
