using System;

namespace libv5liteWrapper
{
    /// <summary>
    /// 会議制御からのイベント通知を受け取るインターフェース。
    /// </summary>
    public interface IV5ConferenceEventSinkCli
    {
        /// <summary>
        /// セッション接続完了を通知する。
        /// </summary>
        /// <param name="displayName">同一名パーティシパント名</param>
        /// <param name="logoUrl">ロゴ情報</param>
        void OnSessionLinked(string displayName, Object logoUrl);

        /// <summary>
        /// セッション接続失敗時に通知する。
        /// </summary>
        /// <param name="errInfo">エラー情報</param>
        void OnBeginSessionFailed(V5ErrorInfoCli errInfo);

        /// <summary>
        /// 要求されたバージョン情報を送る。
        /// </summary>
        /// <param name="requireVerison">バージョン情報</param>
        void OnVersionUnmatched(string requireVerison);

        /// <summary>
        /// パーティシパント接続を通知する。
        /// </summary>
        /// <param name="participant">パーティシパント情報</param>
        void OnParticipantJoined(V5ParticipantCli participant);

        /// <summary>
        /// パーティシパント切断を通知する。
        /// </summary>
        /// <param name="participant">パーティシパント情報</param>
        void OnParticipantLeaved(V5ParticipantCli participant);

        /// <summary>
        /// パーティシパント招待通知を受け取る（MILEVEX5詳細仕様書_009参照）
        /// </summary>
        /// <param name="token">milevexNet5nlライブラリで使用する認証トークン</param>
        /// <param name="V5LiteURL">パーティシパントからみたマルチパート・セッションへのlocation item</param>
        void OnReceiveJoinConferenceRequest(string token, string V5LiteURL);

        /// <summary>
        /// パーティシパント招待通知エラーを受け取る（MILEVEX5詳細仕様書_009参照）
        /// </summary>
        /// <param name="errInfo">エラー情報</param>
        void OnJoinConferenceFailed(V5ErrorInfoCli errInfo);

        /// <summary>
        /// 会議参加完了を通知する。
        /// </summary>
        /// <param name="conferenceInfo">会議情報</param>
        void OnJoinedConference(V5ConferenceInfoCli conferenceInfo);

        /// <summary>
        /// 会議離脱完了を通知する。
        /// </summary>
        /// <param name="errInfo">エラー情報</param>
        void OnLeavedConference(V5ErrorInfoCli errInfo);

        /// <summary>
        /// 外部コンテンツ登場通知(MILEVEX5概略仕様_003参照）
        /// </summary>
        /// <param name="change">Add時のパーティシパント情報</param>
        void OnRemoteSourceAdded(V5RomoteSourceChangedCli change);

        /// <summary>
        /// 外部コンテンツ登場通知(MILEVEX5概略仕様_003参照）
        /// </summary>
        /// <param name="change">Remove時のパーティシパント情報</param>
        void OnRemoteSourceRemove(V5RomoteSourceChangedCli change);

        /// <summary>
        /// 最新のパーティシパント情報を通知する。
        /// </summary>
        /// <param name="partArray">最新のパーティシパント一覧情報</param>
        /// <param name="length">パーティシパント数</param>
        void OnParticipantListUpdated(V5ParticipantCli[] partArray, uint length);

        /// <summary>
        /// 会議ステータスの通知を受け取る。
        /// </summary>
        /// <param name="conferenceStatus">会議ステータスの構造体</param>
        void OnConferenceStatusUpdated(V5ConferenceStatusCli conferenceStatus);

        /// <summary>
        /// 外部コンテンツの共有開始にともない、通知される（CCbF_088参照）
        /// </summary>
        /// <param name="uri">共有リソースのURI文字列</param>
        /// <param name="isSelfShare">共有判定</param>
        void OnAddShare(string uri, Boolean isSelfShare);

        /// <summary>
        /// 外部コンテンツの共有停止にともない、通知される（CCbF_088参照）
        /// </summary>
        /// <param name="uri">共有解除リソースのURI文字列</param>
        /// <param name="isSelfShare">共有解除判定</param>
        void OnRemoveShare(string uri, Boolean isSelfShare);

        /// <summary>
        /// 閲覧中の共有が終了したときにVRMS5ClientSDKが、送信する。
        /// </summary>
        void OnUnwatchShare();

        /// <summary>
        /// ビデオ表示対象切り替え通知(MILEVEX5概略仕様_003参照）
        /// </summary>
        /// <param name="uriLength">選択URI数</param>
        void OnSelectedParticipantsUpdated(int uriLength);

        /// <summary>
        /// 会議への再接続時に呼ばれるコールバック関数
        /// </summary>
        /// <param name="conferenceInfo">会議情報</param>
        void OnReconnectConference(V5ConferenceInfoCli conferenceInfo);


        /// <summary>
        /// ライブラリイニシャライズの非同期エラー
        /// </summary>
        /// <param name="errInfo">エラー情報</param>
        void OnAsyncError(V5ErrorInfoCli errInfo);

        /// <summary>
        ///会議招待通知メール送信結果通知(MILEVEX5概略仕様_002)
        /// </summary>
        /// <param name="errInfo">エラー情報</param>
        /// <param name="status">HTTPステータス</param>
        /// <param name="mailAddress">メール送信アドレス通知</param>
        void OnInviteMailIsSent(V5ErrorInfoCli errInfo, string status, string mailAddress);

        /// <summary>
        /// フローティングウィンドウモードの有効化(MILEVEX5概略仕様_002)
        /// </summary>
        /// <param name="window">HWND(ウィンドウハンドル)</param>
        void OnFloatingWindow(IntPtr window);

        /// <summary>
        /// パーティシパント拒否通知（CCbF_120_002）
        /// </summary>
        /// <param name="participant">パーティシパント情報</param>
        void OnRcvRejectParticipant(V5ParticipantCli participant);

        /// <summary>
        /// 会議通知残り時間表示起動（CCbF_136参照）
        /// </summary>
        void OnPastTimeStart();

        /// <summary>
        /// 会議通知残り時間表示停止（CCbF_136参照）
        /// </summary>
        void OnPastTimeStop();

        /// <summary>
        /// 会議名変更失敗通知（CCbF_143参照）
        /// </summary>
        /// <param name="nowConferenceName">会議名変更失敗通知</param>
        void OnConferenceNameChangeFailed(string nowConferenceName);

        /// <summary>
        /// MILEVEX5サーバーメンテナンス直前通知（CCbF_137参照）
        /// </summary>
        /// <param name="maintenanceStartTime">メンテナンス開始時刻</param>
        /// <param name="maintenanceEndTime">メンテナンス終了時刻</param>
        void OnNowMaintenance(long maintenanceStartTime, long maintenanceEndTime);

        /// <summary>
        /// 会議統計情報表示配信通知（CCbF_146_001参照）
        /// </summary>
        /// <param name="statInfo">会議統計情報</param>
        void OnConferenceStatisticsNotice(V5ConferenceStatisticsAllInfoCli statInfo);

        /// <summary>
        /// 会議終了予定10分切り情報通知（CCbF_146_002参照）
        /// </summary>
        /// <param name="minutes">会議終了予定時間</param>
        void OnConferenceEndTimeOverNotice(int minutes);

        /// <summary>
        /// 提携基盤サーバへの致命的なエラー通知(CCbF_161参照)
        /// </summary>
        /// <param name="errInfo">エラー情報を通知</param>
        void OnLibFatalError(V5ErrorInfoCli errInfo);

        /// <summary>
        /// 録画パッケージのステータスをリスナクラスに送る
        /// </summary>
        /// <param name="recStatus">録画パッケージのステータス</param>
        void OnResultRecordStatus(V5ResultRecordStatusInfoCli recStatus);

        /// <summary>
        /// 送信依頼（CCbF_112_001参照）
        /// </summary>
        /// <param name="info">送信先のURIと送信するデスクトップのサイズ</param>
        void OnSharingWindowPointingApproval(V5RemoteDesktopInfo info);

        /// <summary>
        /// アンケート一覧取得失敗通知（CCbF_201参照）
        /// </summary>
        /// <param name="errInfo">エラー情報通知</param>
        void OnEnqueteListIsFailed(V5ErrorInfoCli errInfo);

        /// <summary>
        /// アンケート一覧取得通知（CCbF_201参照）
        /// </summary>
        /// <param name="enqueteList">アンケート一覧</param>
        void OnEnqueteListIsSuccess(Quabero.Enquete[] enqueteList);

        /// <summary>
        /// アンケート詳細取得失敗通知（CCbF_202参照）
        /// </summary>
        /// <param name="errInfo">エラー情報通知</param>
        void OnEnqueteDetailIsFailed(V5ErrorInfoCli errInfo);

        /// <summary>
        /// アンケート詳細通知（CCbF_202参照）
        /// </summary>
        /// <param name="attrList">アンケート属性一覧</param>
        void OnEnqueteDetailIsSuccess(Quabero.Enquete enquete, Quabero.EnqueteAttribute[] attrList);

        /// <summary>
        /// アンケート生成失敗通知（アンケート作成）
        /// </summary>
        /// <param name="errInfo">アンケート生成失敗通知</param>
        void OnCreateEnqueteIsFailed(V5ErrorInfoCli errInfo);

        /// <summary>
        /// アンケート集計終了通知（アンケート集計）
        /// </summary>
        void OnEnqueteAnswerAggregateEnd();

        /// <summary>
        /// パーティシパント数上限数値通知（CCbF062_002）
        /// ライブラリからパーティシパント数上限の通知
        /// </summary>
        void OnParticipantLimitInfo(Quabero.ParticipantLimit participantLimit);

        /// <summary>
        /// ALL系対応　CPU通知（MILEVEX5アプリ詳細仕様_013 CCbF_169）
        /// </summary>
        void OnCPUUsageWarningInfo(Quabero.CPUWarning cpuWarning);

        /// <summary>
        /// ALL系対応　コンテンツ配信アラーム（MILEVEX5アプリ詳細仕様_013 CCbF_170）
        /// </summary>
        void OnStreamAlarmInfo(Quabero.StreamAlarmInfo streamAlarmInfo);
    }
}
