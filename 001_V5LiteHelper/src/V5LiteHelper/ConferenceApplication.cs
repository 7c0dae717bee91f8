/*
 * Launches one conference executable from the calling program's directory and talks to it over a
 * ServerConnection channel whose ID is a new GUID. The channel address is passed to the process as
 * its command line. Start begins opening the channel and starts the process at once. When the
 * channel opens, message and error handlers are attached and Started fires; otherwise StartError
 * fires. When the process asks for connection info, it receives the stored token and portal URI in
 * reply. Stop closes the channel and reports Stoped or StopError, the order methods send messages,
 * and the process exit detaches handlers and raises Exited.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Windows.Forms;
using V5LiteConnection;
using V5LiteConnection.Messages;

namespace V5LiteHelper
{

	public class ConferenceApplication
	{
		/// <summary>
		/// Passed to ServerConnection.SendMessage for every message this class sends.
		/// </summary>
		static readonly TimeSpan SEND_MESSAGE_TIMEOUT = TimeSpan.FromSeconds( 1 );	// Message送信のタイムアウト

		// 会議アプリケーションの実行ファイルパスを設定
		static readonly string CONFERENCE_APP_EXE_NAME = "EVSATOR_Meeting_5_Lite_Conference.exe";

		/// <summary>
		/// 会議アプリケーション実行起動のフルパス
		/// </summary>
		private static string FullPath
		{
			get
			{
				// StartupPath is the running executable's directory, so the conference executable
				// must sit beside it.
				string currentDir = System.Windows.Forms.Application.StartupPath;	//呼び出し元アプリケーション実行ファイルのディレクトリパス

				return Path.GetFullPath( Path.Combine( currentDir, CONFERENCE_APP_EXE_NAME ) );
			}
		}

		Process m_process;	// 実行中のアプリケーション
		ServerConnection m_serverConnection;

		string m_token;
		/// <summary>
		/// Set by Start and sent back when the child process requests connection info.
		/// </summary>
		public string Token { get { return m_token; } }

		string m_portalURI;
		public string PortalURI { get { return m_portalURI; } }

		#region Public Event Handler

		/// <summary>
		/// 会議アプリケーションの起動に成功した
		/// </summary>
		public event Action<ConferenceApplication> Started = delegate{};

		/// <summary>
		/// 会議アプリケーションの起動に失敗した
		/// </summary>
		public event Action<ConferenceApplication> StartError = delegate{};

		/// <summary>
		/// 会議アプリケーションの終了に成功した
		/// </summary>
		public event Action<ConferenceApplication> Stoped = delegate{};

		/// <summary>
		///会議アプリケーションの終了に失敗した
		/// </summary>
		public event Action<ConferenceApplication> StopError = delegate{};

		/// <summary>
		/// 会議アプリケーションが終了した
		/// </summary>
		public event Action<ConferenceApplication> Exited = delegate{};

		/// <summary>
		/// 会議アプリケーションの通信で異常発生
		/// </summary>
		public event Action<ConferenceApplication, Exception> ConnectionError = delegate{};

		#endregion

		#region Public Function
		/// <summary>
		/// 最終処理を行う
		/// </summary>
		public void Release()
		{
			// Each part is checked before release, so a second call, or a call after a failed
			// start, does no further work.
			if ( m_serverConnection != null )
			{
				m_serverConnection.Release();
				m_serverConnection = null;
			}

			ReleaseProcess();
		}

		/// <summary>
		/// 会議アプリケーションを開始する
		/// </summary>
		/// <param name="token">認証用トークン</param>
		/// <param name="portalURI">EvsaTor portal URI</param>
		/// <exception cref="ArgumentException">トークンが空文字列か、ポータルURIが空文字列</exception>
		public void Start( string token, string portalURI )
		{
			// Whitespace-only values are rejected the same as null or empty ones.
			if ( string.IsNullOrWhiteSpace( token ) || string.IsNullOrWhiteSpace( portalURI ) )
			{
				throw new ArgumentException();
			}

			m_token = token;
			m_portalURI = portalURI;

			// 通信の受付用の接続を作成開始
			string channelID = Guid.NewGuid().ToString(); // Guidを用いて重複しないIDを生成
			// A new channel ID per launch keeps several conference processes from sharing an
			// address.
			m_serverConnection = new ServerConnection( channelID );
			m_serverConnection.OnOpened += OnServerConnectionOpened;
			m_serverConnection.OnOpenError += OnServerConnectionOpenError;
			m_serverConnection.OnOpenTimeout += OnServerConnectionOpenTimeout;
			// The handlers are attached before BeginOpen, so even a result reported straight away
			// reaches them.
			m_serverConnection.BeginOpen();

			// 会議アプリケーションを開始する
			var psi = new ProcessStartInfo();
			psi.FileName = FullPath;
			// The child process learns where to connect only through this argument.
			psi.Arguments = m_serverConnection.Address;
			m_process = Process.Start( psi );
			// Exited is raised only when EnableRaisingEvents is true.
			m_process.EnableRaisingEvents = true;
			m_process.Exited += OnProcessExited;
		}

		/// <summary>
		/// 会議アプリケーションを終了する
		/// </summary>
		public void Stop()
		{
			if ( m_serverConnection == null )
			{
				RaiseOnStopError();
				return;
			}

			// 接続が開かれていなかったら終了処理に失敗とする
			if ( m_serverConnection.State != CommunicationState.Opening && m_serverConnection.State != CommunicationState.Opened )
			{
				RaiseOnStopError();
				return;
			}

			// Message handlers are removed before closing, so no incoming message or send error is
			// handled while the channel shuts down.
			RemoveMessageDelegates();

			// 通信受付を閉じる
			m_serverConnection.OnClosed += OnServerConnectionClosed;
			m_serverConnection.OnCloseError += OnServerConnectionCloseError;
			m_serverConnection.OnCloseTimeout += OnServerConnectionCloseTimeout;
			m_serverConnection.BeginClose();
		}

		/// <summary>
		/// 会議アプリを終了させる
		/// 会議アプリが自力で終了するのを待つ
		/// </summary>
		public void Exit()
		{
			// The process is not killed here; when it exits on its own, Exited follows.
			// SendMessage throws InvalidOperationException if Start was never called or Release
			// has already run.
			SendMessage( MessageBody.ExitOrder() );
		}

		/// <summary>
		/// 会議アプリにBandWidth設定の変更/通知
		/// </summary>
		public void ApplyBandWidthSettings()
		{
			SendMessage( MessageBody.ApplyBandWidthSettingsOrder() );
		}

		/// <summary>
		/// 会議アプリに接続状態の表示を指示
		/// </summary>
		public void ShowConnectionStatus()
		{
			SendMessage( MessageBody.ShowConnectionStatusOrder() );
		}

		/// <summary>
		/// 実行中プロセスの状態を取得する
		/// </summary>
		/// <returns>プロセスの状態</returns>
		public bool IsAlive
		{
			get{
				// The reference becomes null once the process has exited or Release has run.
				if ( m_process == null )
				{
					return false;
				}

				return !m_process.HasExited;
			}
		}

		/// <summary>
		/// 会議アプリケーションを強制終了させる
		/// </summary>
		public void Kill()
		{
			// IsAlive skips a process that is already gone. A Kill that still fails, for example
			// because the process exits in between, is logged rather than thrown.
			if ( IsAlive )
			{
				try
				{
					m_process.Kill();
				}
				catch( Exception e )
				{
					Logging.Instance.Log( Logging.Level.WARNING, "ConferenceApplication#KillProcess Failed : {0}", e );
				}
			}
		}

		#endregion Public Function


		#region Private Function

		/// <summary>
		/// 会議アプリケーションへメッセージを送信する
		/// </summary>
		/// <param name="message">送信するメッセージ内容</param>
		/// <exception cref="ArgumentNullException">引数がnull</exception>
		private void SendMessage( MessageBody message )
		{
			if ( message == null )
			{
				throw new ArgumentNullException();
			}

			if ( m_serverConnection == null )
			{
				// No channel exists before Start or after Release, so no message can be sent then.
				throw new InvalidOperationException();
			}

			m_serverConnection.SendMessage( SEND_MESSAGE_TIMEOUT, message );
		}

		/// <summary>
		/// Processインスタンスを解放する
		/// </summary>
		private void ReleaseProcess()
		{
			if ( m_process != null )
			{
				// Detaching the handler first keeps a late Exited event from reaching an instance
				// that has already been released.
				m_process.Exited -= OnProcessExited;
				m_process = null;
			}
		}

		#endregion Private Function


		#region Private EventHandler

		/// <summary>
		/// 会議アプリケーションが終了した
		/// </summary>
		/// <param name="sender">objectインスタンス</param>
		/// <param name="e">EventArgsインスタンス</param>
		private void OnProcessExited(object sender, EventArgs e)
		{
			// Handlers are cleaned up before Exited is raised, so a listener that releases this
			// instance finds no callbacks left attached.
			RemoveMessageDelegates();

			ReleaseProcess();

			Exited(this);
		}

		/// <summary>
		/// 会議アプリケーションとの接続が完了した
		/// </summary>
		private void OnServerConnectionOpened()
		{
			// Each open callback removes all three open handlers, so only the first result is
			// acted on.
			RemoveServerConnectionOpenDelegates();

			m_serverConnection.OnMessageReceived += OnServerConnectionMessageReceived;
			m_serverConnection.OnSendMessageError += OnSendMessageError;
			m_serverConnection.OnSendMessageTimeout += OnSendMessageTimeout;
			m_serverConnection.OnReceiveMessageError += OnReceiveMessageError;

			// Started fires only after the message handlers are attached, so a request from the
			// child process is not missed.
			Started(this);
		}

		/// <summary>
		/// 会議アプリケーションとの接続でエラーが発生した
		/// </summary>
		private void OnServerConnectionOpenError()
		{
			Logging.Instance.Log( Logging.Level.WARNING, "OnServerConnectionOpenError" );

			RemoveServerConnectionOpenDelegates();

			RaiseOnStartError();
		}

		/// <summary>
		/// 会議アプリケーションとの接続にタイムアウトが発生した
		/// </summary>
		private void OnServerConnectionOpenTimeout()
		{
			Logging.Instance.Log( Logging.Level.WARNING, "OnServerConnectionOpenTimeout" );

			RemoveServerConnectionOpenDelegates();

			RaiseOnStartError();
		}

		/// <summary>
		/// StartErrorイベントを発生させる
		/// </summary>
		private void RaiseOnStartError()
		{
			StartError( this );
		}

		/// <summary>
		/// 会議アプリケーションからメッセージを受け取ったときの処理
		/// </summary>
		/// <param name="messageBody">受け取ったメッセージ</param>
		private void OnServerConnectionMessageReceived( MessageBody messageBody )
		{
			switch ( messageBody.Type )
			{
				// Other message types are ignored.
				case MessageTypes.ConferenceConnectionInfoRequest: // 会議に接続するための情報要求
					// The reply carries the Token and PortalURI stored by Start.
					SendMessage( MessageBody.ConferenceConnectionInfoResponce( Token, PortalURI ) ); // tokenとURIの送信
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Messageの送信中にエラーが発生
		/// </summary>
		private void OnSendMessageError( Exception exception, MessageBody messageBody )
		{
			Logging.Instance.Log( Logging.Level.WARNING, "OnSendMessageError:{0}, {1}", exception, messageBody );

			string message = string.Format( "Send Message Error Message={0}", messageBody );
			// The original exception is kept as the inner exception, and the message text names
			// the message that failed.
			RaiseConnectionError( new Exception( message, exception ) );
		}

		/// <summary>
		/// Messageの送信タイムアウトが発生
		/// </summary>
		private void OnSendMessageTimeout( MessageBody messageBody )
		{
			Logging.Instance.Log( Logging.Level.WARNING, "OnSendMessageTimeout:{0}", messageBody );

			string message = string.Format( "Send Message Timeout Message={0}", messageBody );
			RaiseConnectionError( new Exception( message ) );
		}

		/// <summary>
		/// Messageの受信中にエラーが発生
		/// </summary>
		private void OnReceiveMessageError( Exception exception )
		{
			Logging.Instance.Log( Logging.Level.WARNING, "OnReceiveMessageError:{0}", exception );

			// Receive errors are passed on unchanged.
			RaiseConnectionError( exception );
		}

		/// <summary>
		/// 会議アプリとの接続を閉じる処理が完了した
		/// </summary>
		private void OnServerConnectionClosed()
		{
			Logging.Instance.Log( Logging.Level.INFO, "OnServerConnectionClosed" );

			// After a normal close, the handlers are removed before Stoped fires, in the same
			// pattern as the open callbacks.
			RemoveServerConnectionCloseDelegates();

			Stoped( this );
		}

		/// <summary>
		/// 会議アプリとの接続を閉じる処理でエラーが発生した
		/// </summary>
		private void OnServerConnectionCloseError()
		{
			Logging.Instance.Log( Logging.Level.WARNING, "OnServerConnectionCloseError" );

			RemoveServerConnectionCloseDelegates();

			RaiseOnStopError();
		}

		/// <summary>
		/// 会議アプリとの接続を閉じる処理にタイムアウトが発生した
		/// </summary>
		private void OnServerConnectionCloseTimeout()
		{
			Logging.Instance.Log( Logging.Level.WARNING, "OnServerConnectionCloseTimeout" );

			RemoveServerConnectionCloseDelegates();

			RaiseOnStopError();
		}

		/// <summary>
		/// StopErrorイベントを発生させる
		/// </summary>
		private void RaiseOnStopError()
		{
			StopError( this );
		}

		/// <summary>
		/// サーバオープン完了の待ち受けに使用したイベントハンドラを外す
		/// </summary>
		private void RemoveServerConnectionOpenDelegates()
		{
			m_serverConnection.OnOpened -= OnServerConnectionOpened;
			m_serverConnection.OnOpenError -= OnServerConnectionOpenError;
			m_serverConnection.OnOpenTimeout -= OnServerConnectionOpenTimeout;
		}

		/// <summary>
		/// サーバクローズ完了の待ち受けに使用したイベントハンドラを外す
		/// </summary>
		private void RemoveServerConnectionCloseDelegates()
		{
			m_serverConnection.OnClosed -= OnServerConnectionClosed;
			m_serverConnection.OnCloseError -= OnServerConnectionCloseError;
			m_serverConnection.OnCloseTimeout -= OnServerConnectionCloseTimeout;
		}

		/// <summary>
		/// サーバのイベントハンドラを外す
		/// </summary>
		private void RemoveMessageDelegates()
		{
			// Removing handlers that were never attached, as after a failed open, has no effect.
			// The null check covers the case where Release has already cleared the channel.
			if ( m_serverConnection != null )
			{
				m_serverConnection.OnMessageReceived -= OnServerConnectionMessageReceived;
				m_serverConnection.OnSendMessageError -= OnSendMessageError;
				m_serverConnection.OnSendMessageTimeout -= OnSendMessageTimeout;
				m_serverConnection.OnReceiveMessageError -= OnReceiveMessageError;
			}
		}

		/// <summary>
		/// ConnectionErorrイベントを発生させる
		/// </summary>
		private void RaiseConnectionError( Exception exception )
		{
			// Every event starts with an empty delegate, so raising it needs no null check.
			ConnectionError( this, exception );
		}

		#endregion Private EventHandler
	}
}
