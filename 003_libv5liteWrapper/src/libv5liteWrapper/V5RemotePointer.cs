/*
 * The managed side of a native remote pointer. The constructor copies the display name out of a
 * native string, then passes the native pointer handle together with this object to
 * Module1.RegisterRemotePointer. Afterwards, internal callers use the dispach methods to raise
 * OnPointMove, OnPointShow and OnPointDelete, each with this instance as the sender. The display
 * name is fixed at construction and can only be read after that.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace libv5liteWrapper
{
    /// <summary>
    /// リモートポインターの情報クラス
    /// </summary>
    public class V5RemotePointer
    {
        /// <summary>
        /// リモートポインターのコールバック
        /// </summary>
        /// <param name="sender">V5RemotePointerのインスタンス</param>
        public delegate void OnPointDeleteHandler(V5RemotePointer sender);

        /// <summary>
        /// リモートポインターのコールバック
        /// </summary>
        /// <param name="sender">V5RemotePointerのインスタンス</param>
        /// <param name="xPos">移動後のＸ座標</param>
        /// <param name="yPos">移動後のY座標</param>
        public delegate void OnPointMoveHandler(V5RemotePointer sender, int xPos, int yPos);

        /// <summary>
        /// リモートポインターのコールバック
        /// </summary>
        /// <param name="sender">V5RemotePointerのインスタンス</param>
        /// <param name="showState">表示状態</param>
        public delegate void OnPointShowHandler(V5RemotePointer sender, [MarshalAs(UnmanagedType.U1)] bool showState);

        /// <summary>
        /// ポインターの移動時のスナップショットを取得するコールバック
        /// </summary>
        public event OnPointMoveHandler OnPointMove;

        /// <summary>
        /// ポインター表示状態の変化時のスナップショットを取得するコールバック
        /// </summary>
        public event OnPointShowHandler OnPointShow;

        /// <summary>
        /// ポインターの削除時のスナップショットを取得するコールバック
        /// </summary>
        public event OnPointDeleteHandler OnPointDelete;

        /// <summary>
        /// ポインターの表示名
        /// </summary>
        public String DisplayName 
        { 
            get { return m_displayName; } 
        }

        /// <summary>
        /// Assigned only in the constructor, and DisplayName has no setter, so the name never
        /// changes after creation.
        /// </summary>
        String     m_displayName;       //リモートポインターの表示名

        /// <summary>
        /// リモートポインターのコンストラクタ
        /// </summary>
        /// <param name="pointer">milevex::V5RemotePointerのポインタ</param>
        /// <param name="displayName">表示名</param>
        public unsafe V5RemotePointer(std.NativePointerHandle* pointer, std.NativeString* displayName)
        {
            sbyte* pTemp;

            // The same inline-or-pointer choice as other native strings: a field at offset 20 of
            // 16 or more means the text is at the address held in the first four bytes.
            if (16u <= (uint)(*(int*)((IntPtr)displayName + 20)))
            {
                pTemp = (sbyte*)(IntPtr)(*(int*)displayName);
            }
            else
            {
                pTemp = (sbyte*)displayName;
            }

            m_displayName = Utf8UnicodeConverter.ToUnicode(pTemp);

            // Registration runs after the name is set, so the object handed over with its pointer
            // handle already carries its display name.
            Module1.RegisterRemotePointer(pointer, this);

        }

        /// <summary>
        /// リモートポインターの移動状態取得コールバックを発火するメソッド
        /// </summary>
        /// <param name="xPos">移動後のＸ座標</param>
        /// <param name="yPos">移動後のY座標</param>
        internal void dispachOnPointMove(int xPos, int yPos)
        {
            // Copying the event to a local keeps the null check and the call on the same delegate
            // even if subscribers change meanwhile; with no subscribers the move is dropped.
            OnPointMoveHandler onPointMove = this.OnPointMove;
            if (onPointMove != null)
            {
                onPointMove(this, xPos, yPos);
            }

            return;
        }

        /// <summary>
        /// リモートポインターの表示状態の変化状態取得コールバックを発火するメソッド
        /// </summary>
        /// <param name="showState">表示状態</param>
        internal void dispachOnPointShow([MarshalAs(UnmanagedType.U1)] bool showState)
        {
            // The show state reaches the handlers unchanged; the U1 attribute marks it as a
            // one-byte boolean for marshaling.
            OnPointShowHandler onPointShow = this.OnPointShow;
            if (onPointShow != null)
            {
                onPointShow(this, showState);
            }

            return;
        }

        /// <summary>
        /// リモートポインターの削除状態取得コールバックを発火するメソッド
        /// </summary>
        internal void dispachOnPointDelete()
        {
            // Delete only notifies the handlers; the object keeps its name and its subscriptions
            // afterwards.
            OnPointDeleteHandler onPointDelete = this.OnPointDelete;
            if (onPointDelete != null)
            {
                onPointDelete(this);
            }

            return;
        }
    }
}
