using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// DB定義情報定数定義クラス
    /// </summary>
    public static class DefinitionDBInfo
    {
        /// <summary>
        /// Filterテーブルのデバイス機種判定用定数.
        /// </summary>
        /// <remarks>
        /// MFPであることの判定値
        /// </remarks>
        public const int Filter_DevType_MFP = 1;

        /// <summary>
        /// Filterテーブルのデバイス機種判定用定数.
        /// </summary>
        /// <remarks>
        /// LBPであることの判定値
        /// </remarks>
        public const int Filter_DevType_LBP = 2;

        /// <summary>
        /// Filterテーブルのデバイス機種判定用定数.
        /// </summary>
        /// <remarks>
        /// その他Canonであることの判定値
        /// </remarks>
        public const int Filter_DevType_OtherSelnevel = 3;

        /// <summary>
        /// Filterテーブルのデバイス機種判定用定数.
        /// </summary>
        /// <remarks>
        /// その他であることの判定値
        /// </remarks>
        public const int Filter_DevType_Others = 4;

        /// <summary>
        /// Filterテーブルのデバイスカラー判定用定数.
        /// </summary>
        /// <remarks>
        /// カラーであることの判定値
        /// </remarks>
        public const int Filter_Color_Color = 2;

        /// <summary>
        /// Filterテーブルのデバイスカラー判定用定数.
        /// </summary>
        /// <remarks>
        /// Monoであることの判定値
        /// </remarks>
        public const int Filter_Color_Mono = 1;

        /// <summary>
        /// Filterテーブルの用紙サイズ判定用定数.
        /// </summary>
        /// <remarks>
        /// A3であることの判定値
        /// </remarks>
        public const int Filter_PaperSize_A3 = 1;

        /// <summary>
        /// Filterテーブルの用紙サイズ判定用定数.
        /// </summary>
        /// <remarks>
        /// A4であることの判定値
        /// </remarks>
        public const int Filter_PaperSize_A4 = 2;

        /// <summary>
        /// ProductTypeテーブル(MFP)用定数
        /// DefinitionTableクラスに記載すると、
        ///　　アセンブリからはInternalのため、クラス側でもInternal(static)で定義しているためError        
        /// </summary>
        public const int PRODUCTTYPEMFP = 8;

        /// <summary>
        /// ProductTypeテーブル(uscMFP)用定数
        /// DefinitionTableクラスに記載すると、
        ///　　アセンブリからはInternalのため、クラス側でもInternal(static)で定義しているためError        
        /// </summary>
        public const int PRODUCTTYPEUSCMFP = 13;

        /// <summary>
        /// ProductTypeテーブル(LBP)用定数
        /// DefinitionTableクラスに記載すると、
        ///　　アセンブリからはInternalのため、クラス側でもInternal(static)で定義しているためError        
        /// </summary>
        public const int PRODUCTTYPELBP = 3;

        /// <summary>
        /// ProductTypeテーブル(uscLBP)用定数
        /// DefinitionTableクラスに記載すると、
        ///　　アセンブリからはInternalのため、クラス側でもInternal(static)で定義しているためError        
        /// </summary>
        public const int PRODUCTTYPEUSCLBP = 11;

        /// <summary>
        /// ProductTypeテーブル(OtherSelnevel)用定数
        /// DefinitionTableクラスに記載すると、
        ///　　アセンブリからはInternalのため、クラス側でもInternal(static)で定義しているためError        
        /// </summary>
        public const int PRODUCTTYPEOTR = 4;

        /// <summary>
        /// ProductTypeテーブル(uscOtherSelnevel)用定数
        /// DefinitionTableクラスに記載すると、
        ///　　アセンブリからはInternalのため、クラス側でもInternal(static)で定義しているためError        
        /// </summary>
        public const int PRODUCTTYPEUSCOTR = 12;

        /// <summary>
        /// アラート情報テーブルのエラー状態定数をまとめたものです。
        /// Diviceテーブルの情報として、Unsigned int型でBitConvertingの
        /// 用に定義されているもので、それに合わせる形で定数定義して
        /// います。
        /// </summary>
        [Flags]
        public enum AlertTableErrorCategory : uint
        {
            /// <summary>
            /// エラーなしを表す。
            /// </summary>
            None = 0x00,

            /// <summary>
            /// トナー・インク切れ
            /// </summary>
            TONERINKEMPTY = 0x01,

            /// <summary>
            /// トナー・インク極少
            /// </summary>
            TONERINKNEAREMPTY = 0x02,

            /// <summary>
            /// トナー・インク異常
            /// </summary>
            TONERINKERROR = 0x04,

            /// <summary>
            /// 用紙切れ
            /// </summary>
            PAPEREMPTY = 0x08,

            /// <summary>
            /// 用紙不一致
            /// </summary>
            PAPERMISSMATCH = 0x10,

            /// <summary>
            /// ジャム検知
            /// </summary>
            PAPERJAM = 0x20,

            /// <summary>
            /// ドラム寿命
            /// </summary>
            DRUMEND = 0x40,

            /// <summary>
            /// ドラム寿命間近
            /// </summary>
            DRUMNEAREND = 0x80,

            /// <summary>
            /// ドラム異常
            /// </summary>
            DRUMERROR = 0x100,

            /// <summary>
            /// 用紙搬送異常
            /// </summary>
            PAPERFEEDERERROR = 0x200,

            /// <summary>
            /// 用紙排出部異常
            /// </summary>
            PAPEREJECTORERROR = 0x400,

            /// <summary>
            /// PIN未設定
            /// </summary>
            NOPIN = 0x800,

            /// <summary>
            /// PIN異常
            /// </summary>
            PINERROR = 0x1000,

            /// <summary>
            /// FEED部リーダー異常
            /// </summary>
            FEEDERREADERERROR = 0x2000,

            /// <summary>
            /// カバー類開放 
            /// </summary>
            COVEROPEN = 0x4000,

            /// <summary>
            /// その他要因 
            /// </summary>
            OTHERS = 0x8000,
            
            /// <summary>
            /// サービスコールエラー
            /// </summary>
            SERVICECALLERROR = 0x10000,

            /// <summary>
            /// 接続エラー
            /// </summary>
            CONNECTERR = 0x20000,

            /// <summary>
            /// スリープ中
            /// </summary>
            SLEEP = 0x40000,

            /// <summary>
            /// データ取得異常
            /// </summary>
            NOPOLLING = 0x80000,

            /// <summary>
            /// 全エラーフラグORの結果を入れるための領域(最上位ビット)
            /// </summary>
            ALLERROR = 0x80000000,            
        }
    }
}
