/*
 * Holds one hotkey action entry: a check flag, hotkey modifier and key codes, plus the action
 * fields inherited from KeyMouAct. HotkeyStr formats the pair through Util.HotkeyStr, and Clone
 * builds a new ActionItem carrying the same field values.
 */
namespace CLaunch2.Item
{
    public class ActionItem : KeyMouAct
    {
        public bool Chk;
        public int HkMod;
        public int HkKey;

        public int HkNoRepeat
        {
            get
            {
                // Only window-control actions whose OptType converts to 6 or more get 0; every
                // other action, WndCtrl with a lower option included, gets the 0x4000 flag.
                if (ActType == (int)ActTypeList.WndCtrl && Util.ToInt(OptType) >= 6)
                    return 0;
                return 0x4000;  // MOD_NOREPEAT
            }
        }

        public string HotkeyStr { get { return Util.HotkeyStr(HkMod, HkKey, "なし"); } }

        public ActionItem() { }

        public ActionItem(bool chk, int acttype, string actpath="", string opttype="")
        {
            Chk = chk;
            ActType = acttype;
            ActPath = actpath;
            OptType = opttype;
        }

        public ActionItem Clone()
        {
            return new ActionItem() {
                Chk = Chk,
                HkMod = HkMod,
                HkKey = HkKey,
                ActType = ActType,
                ActPath = ActPath,
                OptType = OptType,
                ClsPopm = ClsPopm,
                Tag = Tag
            };
        }
    }
}
