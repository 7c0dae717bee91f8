using System;

//パスワード情報クラス
public class V5PasswdInfoCli
{
    //パスワードのsha256ハッシュ値
    public String passwd;

    //ハッシュに付与するsalt
    public String salt;

    //パスワードのsha256ハッシュを繰り替えした回数
    public uint hashCount;

    //ハッシュ種別
    public milevex5cli.V5HashType_tag hashType;
}
