/*
 * Each test sets its starting state first, in Backend.Users or in PlayerPrefs, and only then calls
 * StartApp, so the app meets the VIP flag or the stored session as it comes up. From there the
 * tests act only through the UI, tapping buttons and typing on YKeyManager's keyboard, and use
 * Until to hold until a page or a shown text appears before asserting. StoreSession writes the
 * same prefs keys that are read back after start, which is how the tests see a session being
 * renewed or cleared.
 */
using System.Linq;
using UnityEngine;
using YTapping;
using Xunit;
using Object = UnityEngine.Object;

namespace WelriRex.Tests
{
    /// <summary>
    /// The account and the home page's extras as the program joins them from the start: signing in
    /// and out from the profile badge, the session kept from an earlier run, and the background music.
    /// </summary>
    public class AccountJobTests : TestHost
    {
        /// <summary>
        /// Looked up anew on each read, so it always refers to the panel that exists now. First
        /// throws if there is no UserProfilePanel yet.
        /// </summary>
        private static UserProfilePanel Profile
        {
            get { return Object.FindObjectsOfType<UserProfilePanel>().First(); }
        }

        // The session an earlier run left in the prefs: the user and the cookie's tokens.
        private void StoreSession(string cookie)
        {
            // Each "name=value" part is trimmed and stored under its name plus "=", so "P_sck=old"
            // becomes key "P_sck=" with value "old", the key the tests read back. A part with no
            // "=", or with a value that holds another "=", is split into some number of pieces
            // other than 2 and is skipped.
            foreach (string part in cookie.Split(';'))
            {
                string[] pair = part.Trim().Split('=');
                if (pair.Length == 2)
                    PlayerPrefs.SetString(pair[0] + "=", pair[1]);
            }
            // This marks user 10001 as logged in, under the name the tests later expect to see in
            // TxtUserName.
            PlayerPrefs.SetInt("yk_user_login_state", 1);
            PlayerPrefs.SetString("yk_user_id", "10001");
            PlayerPrefs.SetString("yk_user_name", "观众一号");
        }

        [Fact]
        public void ProfileBadgeSignsInShowsTheVipBadgeAndSignsOut()
        {
            // The VIP flag is set before start so that the login answer already carries it.
            Backend.Users.SetVip("10001", true);
            StartApp();
            TapOn(Profile.BtnUser.gameObject);
            Until(() => WelriRexPage.IsTopPage<PageLogin>());
            LoginPanel login = Object.FindObjectsOfType<LoginPanel>().First();
            TapOn(login.BtnLogin.gameObject);
            // Login with empty fields stops at the username prompt and doesn't reach the backend.
            Assert.True(Shows("txtMsg", "请输入用户名"));

            // Typed on the VR keyboard: the function key moves on to the password.
            foreach (char c in "viewer@example.com") YKeyManager.keyboard.OnKeyTap(c.ToString());
            YKeyManager.keyboard.OnKeyFunction();
            foreach (char c in "viewer-pass") YKeyManager.keyboard.OnKeyTap(c.ToString());
            TapOn(login.BtnLogin.gameObject);
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>() && Shows("TxtUserName", "观众一号") && Profile.UserVipGrade.gameObject.activeSelf);
            // A VIP user shows the grade badge only, not the UserVipDimands one.
            Assert.False(Profile.UserVipDimands.gameObject.activeSelf);

            TapOn(Profile.BtnUser.gameObject);
            Until(() => WelriRexPage.IsTopPage<PageLogout>());
            TapOn(Object.FindObjectsOfType<LogoutPanel>().First().BtnOk.gameObject);
            // After logout the name falls back to the guest label and the VIP badge is hidden.
            Until(() => WelriRexPage.IsTopPage<PageTabPano360>() && Shows("TxtUserName", "游客"));
            Assert.False(Profile.UserVipGrade.gameObject.activeSelf);
            Assert.False(GalnetixUserManager.Instance.isLogin);
        }

        [Fact]
        public void StoredSessionIsRenewedAndItsVipIdentityShownAtStart()
        {
            Backend.Users.SetVip("10001", true);
            string cookie;
            // The cookie comes straight from Backend.Users, which takes the password as the MD5
            // hex that DesCodec.Md5Hex produces.
            Backend.Users.Login("viewer@example.com", global::Backend.DesCodec.Md5Hex("viewer-pass"), null, null, out cookie);
            StoreSession(cookie);
            // The token is kept so that the wait below can see the app replace it with a renewed
            // one.
            string token = PlayerPrefs.GetString("P_sck=");

            StartApp();
            Until(() => Shows("TxtUserName", "观众一号") && Profile.UserVipGrade.gameObject.activeSelf);
            Until(() => PlayerPrefs.GetString("P_sck=") != token);
            Assert.True(GalnetixUserManager.Instance.isLogin);
        }

        [Fact]
        public void SessionTheBackendNoLongerKnowsSignsOutAtStart()
        {
            // The backend never issued these tokens, so the app must drop the session: it shows
            // the guest name, is not logged in, and the stored P_sck= value is emptied.
            StoreSession("P_sck=old; P_pck_rm=old; ytid=10001");
            StartApp();
            Until(() => Shows("TxtUserName", "游客"));
            Assert.False(GalnetixUserManager.Instance.isLogin);
            Assert.Equal("", PlayerPrefs.GetString("P_sck="));
        }

        [Fact]
        public void MusicPlaysAtHomeAndItsSwitchTurnsItOffAndOn()
        {
            StartApp();
            AudioSource music = null;
            // The assignment inside the condition keeps the AudioSource for the later asserts. The
            // wait ends only once the panel exists and its music is playing.
            Until(() => BGMSwitchPanel.Instance != null && (music = BGMSwitchPanel.Instance.GetComponent<AudioSource>()).isPlaying);
            BGMSwitchPanel bgm = BGMSwitchPanel.Instance;
            Assert.True(bgm.bgmSwitchOpen.activeInHierarchy);

            // Off: the music fades out over 2.5 s, and stays off.
            TapOn(bgm.BtnBGMSwitchOpen.gameObject);
            // The switch icons swap at once, while the music stops only after its fade.
            Assert.True(bgm.bgmSwitchClose.activeInHierarchy);
            Until(() => !music.isPlaying, 3);
            // SwitchState 2 records the off state, and 1 records on, as asserted below.
            Assert.Equal(2, PlayerPrefs.GetInt("SwitchState"));

            TapOn(bgm.BtnBGMSwitchClose.gameObject);
            // Turning the music back on takes effect at once, so it is asserted with no wait.
            Assert.True(music.isPlaying && bgm.bgmSwitchOpen.activeInHierarchy);
            Assert.Equal(1, PlayerPrefs.GetInt("SwitchState"));
        }
    }
}
