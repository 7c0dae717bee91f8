using System;
using System.Collections.Generic;
using System.Windows;

namespace V5LiteHelper
{
	/// <summary>
	/// Tracks every running meeting. Once Exit is called, CanExit fires when the list becomes
	/// empty.
	/// </summary>
	class ConferenceApplicationsManager : IConferenceApplicationStatus
	{
		public event Action CanExit;

		#region Public Function

		/// <summary>
		/// 会議が実行中かどうか
		/// </summary>
		public bool IsAlive
		{
			get
			{
				// True while any tracked meeting's process has not exited.
				lock( lockObject )
				{
					int index = m_conferenceApplications.FindIndex( conferenceApp => conferenceApp.IsAlive );
					return !(index == -1);
				}
			}
		}

		/// <summary>
		/// 新しく会議アプリケーションを開始する
		/// </summary>
		/// <param name="token">認証用トークン</param>
		/// <param name="portalURI">EvsaTor portal URI</param>
		/// <exception cref="ArgumentException">トークンが空文字列か、ポータルURIが空文字列</exception>
		public void StartNewConference( string token, string portalURI )
		{
			if ( string.IsNullOrWhiteSpace( token ) || string.IsNullOrWhiteSpace( portalURI ) )
			{
				throw new ArgumentException();
			}

			ConferenceApplication confApp;

			// Adding and starting under the lock keeps Exit and the broadcasts from iterating
			// while the list changes.
			lock( lockObject )
			{
				// After Exit begins, new meetings are silently ignored, so the list can only shrink
				// toward empty.
				if ( IsWorkingToExit )
				{
					return;
				}

				confApp = new ConferenceApplication();
				m_conferenceApplications.Add( confApp );

				confApp.Started += OnConferenceStarted;
				confApp.StartError += OnConferenceStartError;

				confApp.Start( token, portalURI );
			}
		}


		/// <summary>
		/// 会議を退出させる命令で退出を待つ
		/// </summary>
		public void Exit()
		{
			lock( lockObject )
			{
				IsWorkingToExit = true;

				// With no meetings, CanExit is raised at once. Otherwise it waits for the last
				// exit in ReleaseConferenceApplication.
				if ( m_conferenceApplications.Count < 1 )
				{
					RaiseCanExit();
				}
				else
				{
					m_conferenceApplications.ForEach( confApp => confApp.Exit() );
				}
			}
		}

		/// <summary>
		/// conferenceApplicationに対してのメッセージ送信処理
		/// </summary>
		public void ApplyBandWidthSettings()
		{
			lock( lockObject )
			{
				m_conferenceApplications.ForEach( confApp => confApp.ApplyBandWidthSettings() );
			}
		}

		/// <summary>
		/// conferenceApplicationに対してのメッセージ送信処理
		/// </summary>
		public void ShowConnectionStatus()
		{
			lock( lockObject )
			{
				m_conferenceApplications.ForEach( confApp => confApp.ShowConnectionStatus() );
			}
		}

		#endregion Public Function

		#region Private EventHandler

		/// <summary>
		/// 会議の開始に成功した
		/// </summary>
		/// <param name="confApp">生成した会議のインスタンス</param>
		private void OnConferenceStarted( ConferenceApplication confApp )
		{
			Logging.Instance.Log( Logging.Level.INFO, "OnConferenceStarted" );

			RemoveConferenceStartDelegates( confApp );

			// Exit and error handling are wired only after the connection opens; a failed start
			// wires Exit alone.
			confApp.Exited += OnConferenceApplicationExited;
			confApp.ConnectionError += OnCoferenceApplicationConnectionError;
		}

		/// <summary>
		/// 会議アプリケーションとの通信に失敗した
		/// </summary>
		private void OnCoferenceApplicationConnectionError( ConferenceApplication confApp, Exception exception )
		{
			Logging.Instance.Log( Logging.Level.WARNING, "OnCoferenceApplicationConnectionError : {0}", exception );

			// Unsubscribing first means repeated errors kill only once. The process exit then
			// releases the instance.
			confApp.ConnectionError -= OnCoferenceApplicationConnectionError;
			confApp.Kill();
		}

		/// <summary>
		/// 会議の開始に失敗した
		/// </summary>
		/// <param name="confApp">生成した会議のインスタンス</param>
		private void OnConferenceStartError( ConferenceApplication confApp )
		{
			Logging.Instance.Log( Logging.Level.WARNING, "OnConferenceStartError" );

			RemoveConferenceStartDelegates( confApp );

			// As for a started meeting, the process exit releases the instance; a process that has
			// already exited is released at once.
			confApp.Exited += OnConferenceApplicationExited;
			if ( confApp.IsAlive )
			{
				// 会議アプリケーションを強制終了する
				confApp.Kill();
			}
			else
			{
				ReleaseConferenceApplication( confApp );
			}
		}

		/// <summary>
		/// 会議アプリケーションが終了した
		/// </summary>
		/// <param name="confApp">終了した会議アプリケーションのインスタンス</param>
		private void OnConferenceApplicationExited( ConferenceApplication confApp )
		{
			ReleaseConferenceApplication( confApp );
		}

		/// <summary>
		/// 会議アプリケーションを解放する
		/// </summary>
		/// <param name="confApp">解放する会議アプリケーションのインスタンス</param>
		private void ReleaseConferenceApplication( ConferenceApplication confApp )
		{
			// Runs on the process-exit thread, or on the connection's thread after a failed start,
			// outside the lock.
			confApp.Release();

			lock( lockObject )
			{
				m_conferenceApplications.Remove( confApp );

				// Only the last meeting to leave during shutdown raises CanExit.
				if ( IsWorkingToExit && m_conferenceApplications.Count < 1 )
				{
					RaiseCanExit();
				}
			}
		}

		/// <summary>
		/// CanExitイベントを発生させる
		/// </summary>
		private void RaiseCanExit()
		{
			if ( CanExit != null )
			{
				// BeginInvoke moves the event to the WPF UI thread without blocking, since callers
				// hold the lock.
				Application.Current.Dispatcher.BeginInvoke( new Action( () => CanExit() ) );
			}
		}

		/// <summary>
		/// 会議開始に使用するイベントの待ち受けを外す
		/// </summary>
		/// <param name="confApp">会議アプリケーションのインスタンス</param>
		private void RemoveConferenceStartDelegates( ConferenceApplication confApp )
		{
			confApp.Started -= OnConferenceStarted;
			confApp.StartError -= OnConferenceStartError;
		}

		#endregion  Private EventHandler

		#region Private members

		// 終了処理中かどうか
		bool IsWorkingToExit;

		// 現在実行中の会議アプリケーション
		List<ConferenceApplication> m_conferenceApplications = new List<ConferenceApplication>();
		object lockObject = new object();
		#endregion Private members
	}
}
