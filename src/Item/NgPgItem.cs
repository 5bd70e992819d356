/*
 * Holds one settings entry: a check flag, a path that defaults to an empty string, and an
 * OnlyActive flag that the constructor sets false unless given. Clone returns a new item with the
 * same three values.
 */
namespace CLaunch2.Item
{
    /// <summary>ポップアップ非表示設定</summary>
    public class NgPgItem
    {
        public bool Chk;
        public string Path = "";
        public bool OnlyActive;

        public NgPgItem() { }

        public NgPgItem(bool chk, string path, bool onlyact=false)
        {
            Chk = chk;
            Path = path;
            OnlyActive = onlyact;
        }

        /// <summary>ポップアップ非表示処理クローン</summary>
        public NgPgItem Clone()
        {
            return new NgPgItem()
            {
                Chk = Chk,
                Path = Path,
                OnlyActive = OnlyActive
            };
        }
    }

}
