/*
 * Copies native questionnaire records into managed objects. Each unsafe constructor takes a
 * pointer to a native struct, reads its fields at fixed byte offsets and stores only the copied
 * values, never the pointer. Text fields are 24-byte native string objects. For each one, a
 * constructor takes either the inline text or the text behind a heap pointer, depending on the
 * field at offset 20, and converts those UTF-8 bytes with Utf8UnicodeConverter.ToUnicode. Enquete
 * builds its nested EnqueteInfo from the same memory at offset 32. The parameterless constructors
 * leave every field at its default for callers to fill.
 */
using System;
using libv5liteWrapper;

/// <summary>
/// 戻り値や引数に利用する情報クラス系の名前空間
/// </summary>
namespace Quabero
{
    /// <summary>
    /// QMPアンケート取得条件を表現するクラス
    /// 引き数になることがほとんどどのメンバにもデフォルト値がない
    /// </summary>
    public class EnqueteGetOption
    {
        /// <summary>
        /// ownershipの指定になっているか。
        /// </summary>
        public bool flg_ownership;

        /// <summary>
        /// questionTypeの指定になっているか。
        /// </summary>
        public bool flg_questionType;

        /// <summary>
        /// limitの指定になっているか。
        /// </summary>
        public bool flg_limit;

        /// <summary>
        /// ページ指定になっているか。
        /// </summary>
        public bool flg_page;

        /// <summary>
        /// タイトル指定になっているか。
        /// </summary>
        public bool flg_title;

        /// <summary>
        /// ソートの指定指定になっているか。
        /// </summary>
        public bool flg_sort_key;

        /// <summary>
        /// ソートの方向の指定になっているか。
        /// </summary>
        public bool flg_sort_type;

        /// <summary>
        /// アンケートの所有者種別(管理者運営／参加者クエリ)
        /// </summary>
        public V5EnqueteOwnershipType_tag ownership;

        /// <summary>
        /// アンケートの質問種別（選択式／記述式）
        /// </summary>
        public V5EnqueteQuestionType_tag questionType;

        /// <summary>
        /// アンケート取得のメソッドに対して、適用されるページ情報を無視した総計取得数
        /// </summary>
        public uint limit;

        /// <summary>
        /// アンケート取得のメソッドに対して、target_page_numberで指定されるページング情報
        /// </summary>
        public uint page;

        /// <summary>
        /// アンケートのタイトル
        /// </summary>
        public String title;

        /// <summary>
        /// アンケート取得のメソッドに対して、適用されるソートキー
        /// 有効値は別紙「取得ソートキー」参照）
        /// </summary>
        public String sort_key;

        /// <summary>
        /// ソートキーに対して適用されるソート方向
        /// エンキュの作成順は combine_desc
        /// </summary>
        public String sort_type;

        /// <summary>
        /// 関連する全プロパティをデフォルトで初期化するデフォルトコンストラクタ
        /// </summary>
        public EnqueteGetOption()
        {
        }

        /// <summary>
        /// V5EnqueteGetOption_tagからのクラス内のメンバの取得を可能にするコンストラクタ
        /// </summary>
        /// <param name="option"></param>
        public unsafe EnqueteGetOption(V5EnqueteGetOption_tag* option)
        {
            // One scratch pointer serves all three strings, and each block below sets it again
            // before converting, so no block depends on the one before it.
            sbyte* pTemp;

            // Bytes 0 to 6 are one-byte flags, and any nonzero byte counts as true, so a stored 1
            // and a stored 255 both give true and only 0 gives false.
            this.flg_ownership = *(byte*)option != 0;
            this.flg_questionType = *(byte*)((IntPtr)option + 1) != 0;
            this.flg_limit = *(byte*)((IntPtr)option + 2) != 0;
            this.flg_page = *(byte*)((IntPtr)option + 3) != 0;
            this.flg_title = *(byte*)((IntPtr)option + 4) != 0;
            this.flg_sort_key = *(byte*)((IntPtr)option + 5) != 0;
            this.flg_sort_type = *(byte*)((IntPtr)option + 6) != 0;
            // Byte 7 is padding; ownership sits at offset 8, the question type at offset 12, limit
            // at offset 16 and page at offset 20, all as 32-bit integers.
            this.ownership = (V5EnqueteOwnershipType_tag)(*(int*)((IntPtr)option + 8));
            this.questionType = (V5EnqueteQuestionType_tag)(*(int*)((IntPtr)option + 12));
            // Limit and page are read as signed 32-bit values and reinterpreted as uint, so a
            // stored -1 becomes 4294967295 here.
            this.limit = (uint)(*(int*)((IntPtr)option + 16));
            this.page = (uint)(*(int*)((IntPtr)option + 20));

            // The three strings follow at offsets 24, 48 and 72, each taking 24 bytes, so the
            // struct read here ends at byte 96.
            std.NativeString* title = (std.NativeString*)((IntPtr)option + 24);
            // The 32-bit field at offset 20 of the string decides where the text lives: at 16 or
            // more, the first four bytes hold a pointer to it, and below 16 the characters sit
            // inline from offset 0; for example 15 reads in place while 31 follows the pointer.
            if (16u <= (uint)(*(int*)((IntPtr)title + 20)))
            {
                // The pointer is read as a 32-bit int, so this layout assumes native pointers four
                // bytes wide.
                pTemp = (sbyte*)(IntPtr)(*(int*)title);
            }
            else
            {
                // Short text is stored in the string object's own first bytes, so the object's
                // address is itself the start of the characters.
                pTemp = (sbyte*)title;
            }
            // No length is passed to the converter, so it has to find the end of the text at pTemp
            // by itself.
            this.title = Utf8UnicodeConverter.ToUnicode(pTemp);

            // The sort key at offset 48 gets the same inline-or-pointer choice as the title.
            std.NativeString* key = (std.NativeString*)((IntPtr)option + 48);
            if (16u <= (uint)(*(int*)((IntPtr)key + 20)))
            {
                pTemp = (sbyte*)(IntPtr)(*(int*)key);
            }
            else
            {
                pTemp = (sbyte*)key;
            }
            this.sort_key = Utf8UnicodeConverter.ToUnicode(pTemp);

            // The sort direction at offset 72 gets the same choice again.
            std.NativeString* type = (std.NativeString*)((IntPtr)option + 72);
            if (16u <= (uint)(*(int*)((IntPtr)type + 20)))
            {
                pTemp = (sbyte*)(IntPtr)(*(int*)type);
            }
            else
            {
                pTemp = (sbyte*)type;
            }
            this.sort_type = Utf8UnicodeConverter.ToUnicode(pTemp);
        }
    }

    /// <summary>
    /// アンケートに必要な情報（タイトル・内容・種別）を保持するクラス
    /// </summary>
    public class EnqueteInfo
    {
        /// <summary>
        /// タイトル
        /// </summary>
        public String Title;

        /// <summary>
        /// 質問
        /// </summary>
        public String Question;

        /// <summary>
        /// 質問種別
        /// </summary>
        public Int32 QuestionType;

        /// <summary>
        /// 引数無しの初期状態を生成するコンストラクタ
        /// </summary>
        public EnqueteInfo()
        {
        }

        /// <summary>
        /// V5EnqueteInfo_tagからコンストラクトするコンストラクタ
        /// </summary>
        /// <param name="info"></param>
        public unsafe EnqueteInfo(V5EnqueteInfo_tag* info)
        {
            // The title string fills bytes 0 to 23, the question string 24 to 47, and the question
            // type sits at 48; Enquete reuses this constructor for the copy of this struct
            // embedded in its own record.
            std.NativeString* pAxTitle = (std.NativeString*)info;
            // A field at offset 20 of 16 or more means the text is behind the pointer in the first
            // four bytes; otherwise the text is inline.
            sbyte* pTitle = (16u <= (uint)(*(int*)((IntPtr)pAxTitle + 20))) ? (sbyte*)(IntPtr)(*(int*)pAxTitle) : (sbyte*)pAxTitle;
            this.Title = Utf8UnicodeConverter.ToUnicode(pTitle);

            std.NativeString* pAxQuestion = (std.NativeString*)((IntPtr)info + 24);
            sbyte* pQuestion = (16u <= (uint)(*(int*)((IntPtr)pAxQuestion + 20))) ? (sbyte*)(IntPtr)(*(int*)pAxQuestion) : (sbyte*)pAxQuestion;
            this.Question = Utf8UnicodeConverter.ToUnicode(pQuestion);

            // The question type is copied as a raw int, not converted to the
            // V5EnqueteQuestionType_tag enum that EnqueteGetOption uses.
            this.QuestionType = *(int*)((IntPtr)info + 48);
        }
    }

    /// <summary>
    /// アンケートの実体
    /// </summary>
    public class Enquete
    {
        /// <summary>
        /// ID
        /// </summary>
        public String EnqueteID;

        /// <summary>
        /// 所有者
        /// </summary>
        public Int32 Ownership;

        /// <summary>
        /// 属性件数
        /// </summary>
        public UInt32 AttributeCount;

        /// <summary>
        /// アンケート情報
        /// </summary>
        public EnqueteInfo Info;

        /// <summary>
        /// V5Enqueteを受け取るコンストラクタ
        /// </summary>
        /// <param name="enquete"></param>
        public unsafe Enquete(V5Enquete_tag* enquete)
        {
            // The ID string occupies bytes 0 to 23, which is why the numeric fields start at 24.
            std.NativeString* pAxEnqueteID   = (std.NativeString*)enquete;
            sbyte* pEnqueteID = (16u <= (uint)(*(int*)((IntPtr)pAxEnqueteID + 20))) ? (sbyte*)(IntPtr)(*(int*)pAxEnqueteID) : (sbyte*)pAxEnqueteID;
            this.EnqueteID = Utf8UnicodeConverter.ToUnicode(pEnqueteID);

            // Ownership stays a plain int, while AttributeCount reinterprets a signed 32-bit value
            // as uint, so -1 would read as 4294967295.
            this.Ownership       = *(int*)((IntPtr)enquete + 24);
            this.AttributeCount  = (uint)(*(int*)((IntPtr)enquete + 28));

            // The embedded info struct starts at offset 32, so its title, question and type sit at
            // 32, 56 and 80 of the enquete record; the enquete pointer must still point at live
            // memory while the nested constructor reads it.
            this.Info = new EnqueteInfo((V5EnqueteInfo_tag*)((IntPtr)enquete + 32));
        }
    }

    /// <summary>
    /// アンケートの元になる質問を保持するクラス
    /// </summary>
    public class EnqueteAttribute
    {
        /// <summary>
        /// 属性ID
        /// </summary>
        public String ID;

        /// <summary>
        /// 選択肢例）項目１、想像力
        /// </summary>
        public String Label;

        /// <summary>
        /// 選択肢の並び順
        /// </summary>
        public String Sort;

        /// <summary>
        /// V5EnqueteAttribute_tagを受け取るコンストラクタ
        /// </summary>
        /// <param name="attr"></param>
        public unsafe EnqueteAttribute(V5EnqueteAttribute_tag* attr)
        {
            // Three strings lie back to back at offsets 0, 24 and 48, and each is decoded with the
            // same inline-or-pointer test.
            std.NativeString* pAxID   = (std.NativeString*)attr;
            sbyte* pAttrID = (16u <= (uint)(*(int*)((IntPtr)pAxID + 20))) ? (sbyte*)(IntPtr)(*(int*)pAxID) : (sbyte*)pAxID;
            this.ID = Utf8UnicodeConverter.ToUnicode(pAttrID);

            std.NativeString* pAxLabel   = (std.NativeString*)((IntPtr)attr + 24);
            sbyte* pAttrLabel = (16u <= (uint)(*(int*)((IntPtr)pAxLabel + 20))) ? (sbyte*)(IntPtr)(*(int*)pAxLabel) : (sbyte*)pAxLabel;
            this.Label = Utf8UnicodeConverter.ToUnicode(pAttrLabel);

            // Sort is kept as text; unlike AnswerNumber in EnqueteAnswerAggregate, it is never
            // parsed into a number.
            std.NativeString* pAxSort     = (std.NativeString*)((IntPtr)attr + 48);
            sbyte* pAttrSort   = (16u <= (uint)(*(int*)((IntPtr)pAxSort + 20))) ? (sbyte*)(IntPtr)(*(int*)pAxSort) : (sbyte*)pAxSort;
            this.Sort = Utf8UnicodeConverter.ToUnicode(pAttrSort);
        }
    }

    /// <summary>
    /// 回答要求のみのアンケート回答情報のクラス
    /// </summary>
    public class EnqueteAnswerRequest
    {
        /// <summary>
        /// 回答番号
        /// </summary>
        public UInt32 AnswerNumber;

        /// <summary>
        /// 記述回答者の入力データ
        /// </summary>
        public String InputData;

        /// <summary>
        /// 引数無しの初期状態を生成するコンストラクタ
        /// </summary>
        public EnqueteAnswerRequest()
        {
        }
    }

    /// <summary>
    /// アンケート回答情報のクラス
    /// </summary>
    public class EnqueteAnswerAggregate
    {
        /// <summary>
        /// 回答者のParticipantID
        /// 使いません
        /// </summary>
        public String ParticipantID;

        /// <summary>
        /// 活必名
        /// 記名式の場合での表示名を引いてくる
        /// 匿名参加者は「匿名参加者」と表示となる
        /// </summary>
        public String DisplayName;

        /// <summary>
        /// 選択回答者は回答番号。
        /// 記述回答者はInputDataになる。
        /// </summary>
        public UInt32 AnswerNumber;

        /// <summary>
        /// 記述回答者の入力データ
        /// 選択回答者はAnswerNumberになる。
        /// </summary>
        public String InputData;

        /// <summary>
        /// V5EnqueteAnswerAggregate_tagを受け取るコンストラクタ
        /// </summary>
        /// <param name="answer"></param>
        public unsafe EnqueteAnswerAggregate(V5EnqueteAnswerAggregate_tag* answer)
        {
            // The record holds four strings at offsets 0, 24, 48 and 72; three are decoded as
            // text, and the one at 48 is parsed into AnswerNumber.
            std.NativeString* pAxParticipantID   = (std.NativeString*)answer;
            sbyte* pParticipantID = (16u <= (uint)(*(int*)((IntPtr)pAxParticipantID + 20))) ? (sbyte*)(IntPtr)(*(int*)pAxParticipantID) : (sbyte*)pAxParticipantID;
            this.ParticipantID = Utf8UnicodeConverter.ToUnicode(pParticipantID);

            std.NativeString* pAxDisplayName     = (std.NativeString*)((IntPtr)answer + 24);
            sbyte* pDisplayName   = (16u <= (uint)(*(int*)((IntPtr)pAxDisplayName + 20))) ? (sbyte*)(IntPtr)(*(int*)pAxDisplayName) : (sbyte*)pAxDisplayName;
            this.DisplayName = Utf8UnicodeConverter.ToUnicode(pDisplayName);

            // The string at offset 48 goes to Module1.StringToInt together with 0 and 10, and the
            // returned int is cast to uint, so a result of -1 would be stored as 4294967295.
            this.AnswerNumber = (uint)Module1.StringToInt((std.NativeString*)((IntPtr)answer + 48), 0, 10);

            // The input text at offset 72 uses the same inline-or-pointer test as the ID and the
            // display name.
            std.NativeString* pAxInputData = (std.NativeString*)((IntPtr)answer + 72);
            sbyte* pInputData    = (16u <= (uint)(*(int*)((IntPtr)pAxInputData + 20))) ? (sbyte*)(IntPtr)(*(int*)pAxInputData) : (sbyte*)pAxInputData;
            this.InputData = Utf8UnicodeConverter.ToUnicode(pInputData);
        }
    }

    /// <summary>
    /// アンケート未回答者情報のクラス
    /// </summary>
    public class EnqueteAnswerUnanswered
    {
        /// <summary>
        /// 未回答者のParticipantID
        /// 使いません
        /// </summary>
        public String ParticipantID;
        
        /// <summary>
        /// 表示名
        /// 記名式の場合での表示名を引いてくる
        /// 匿名参加者は「匿名参加者」と表示となる
        /// </summary>
        public String DisplayName;     

        /// <summary>
        /// V5EnqueteAnswerUnanswered_tagを受け取るコンストラクタ
        /// </summary>
        /// <param name="unAnswer"></param>
        public unsafe EnqueteAnswerUnanswered(V5EnqueteAnswerUnanswered_tag* unAnswer)
        {
            // The layout matches the first two strings of the answer aggregate record: the
            // participant ID at offset 0 and the display name at 24.
            std.NativeString* pAxParticipantID   = (std.NativeString*)unAnswer;
            sbyte* pParticipantID = (16u <= (uint)(*(int*)((IntPtr)pAxParticipantID + 20))) ? (sbyte*)(IntPtr)(*(int*)pAxParticipantID) : (sbyte*)pAxParticipantID;
            this.ParticipantID = Utf8UnicodeConverter.ToUnicode(pParticipantID);

            std.NativeString* pAxDisplayName     = (std.NativeString*)((IntPtr)unAnswer + 24);
            sbyte* pDisplayName   = (16u <= (uint)(*(int*)((IntPtr)pAxDisplayName + 20))) ? (sbyte*)(IntPtr)(*(int*)pAxDisplayName) : (sbyte*)pAxDisplayName;
            this.DisplayName = Utf8UnicodeConverter.ToUnicode(pDisplayName);
        }
    }

    /// <summary>
    /// アンケート集計結果の選択肢問題の集計結果の
    /// ラベルとインデックスの構造に対応するクラス
    /// </summary>
    public class EnqueteAttributeLabel
    {
        /// <summary>
        /// 選択肢の元になる文字列
        /// </summary>
        public String Label;
        
        /// <summary>
        /// 選択肢の表示順。１スタート。
        /// 例）項目１なら1。
        /// 項目2なら２。
        /// </summary>
        public Int32 SortNumber;

        /// <summary>
        /// V5EnqueteAttributeLabel_tagを受け取るコンストラクタ
        /// </summary>
        /// <param name="attrLagel"></param>
        public unsafe EnqueteAttributeLabel(V5EnqueteAttributeLabel_tag* attrLagel)
        {
            // The label is a single string at offset 0, and the sort number follows directly after
            // its 24 bytes.
            std.NativeString* pAxLabel   = (std.NativeString*)attrLagel;
            sbyte* pLabel = (16u <= (uint)(*(int*)((IntPtr)pAxLabel + 20))) ? (sbyte*)(IntPtr)(*(int*)pAxLabel) : (sbyte*)pAxLabel;
            this.Label = Utf8UnicodeConverter.ToUnicode(pLabel);

            // SortNumber is copied as a signed int with no range check.
            this.SortNumber = *(int*)((IntPtr)attrLagel + 24);
        }
    }
}
