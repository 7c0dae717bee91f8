/*
 * Checks how the wrapper turns native enquete records into managed objects. Each test writes the
 * records byte by byte with LowMemory at the offsets in the comments. It then passes them to a
 * Raise call or to a getter or constructor, and compares each decoded field. LongTitle is 33 bytes
 * in UTF-8, so it exercises the heap layout of std::string.
 */
using Quabero;
using Xunit;

namespace V5Lite.Tests.Wrapper
{
    /// <summary>
    /// Enquete records are runs of 24-byte std::string blocks and 32-bit words; their vectors hold
    /// 4-byte pointers. Texts of 16 bytes or more sit on the heap, shorter ones inline.
    /// </summary>
    public unsafe class EnqueteTests
    {
        private const string LongTitle = "今月の満足度アンケート";
        private readonly NoticeRecorder m_rec = new NoticeRecorder();

        // An 84-byte enquete: ID, ownership, attribute count, then the info (title, question, type).
        private static void PutEnquete(byte* e, string id, int ownership, string title, string question)
        {
            LowMemory.PutStdString(e, id);
            *(int*)(e + 24) = ownership;
            *(int*)(e + 28) = ownership + 2;
            LowMemory.PutStdString(e + 32, title);
            LowMemory.PutStdString(e + 56, question);
            *(int*)(e + 80) = ownership + 1;
        }

        private static void AssertEnquete(Enquete e, string id, int ownership, string title, string question)
        {
            Assert.Equal(id, e.EnqueteID);
            Assert.Equal(ownership, e.Ownership);
            Assert.Equal((uint)ownership + 2, e.AttributeCount);
            Assert.Equal(title, e.Info.Title);
            Assert.Equal(question, e.Info.Question);
            Assert.Equal(ownership + 1, e.Info.QuestionType);
        }

        [Fact]
        public void EnqueteListEventParsesEachEnqueteOfTheVector()
        {
            byte* list = LowMemory.Alloc(12);
            // PutVector fills the 12-byte begin/end/capacity header and returns where the elements
            // start; the two 84-byte records follow one another.
            byte* e = LowMemory.PutVector(list, 84, 2);
            PutEnquete(e, "q-1", 1, LongTitle, "Why?");
            // This ID and question pass 16 bytes and sit on the heap, while "q-1" and "Why?" stay
            // inline.
            PutEnquete(e + 84, "enquete-0000000002", 2, "Lunch", "Where shall we eat today?");
            Module1.RaiseEnqueteListIsSuccess(m_rec.Sink, (std.NativeEnqueteList*)list);

            var got = (Enquete[])m_rec.Arg("OnEnqueteListIsSuccess");
            Assert.Equal(2, got.Length);
            AssertEnquete(got[0], "q-1", 1, LongTitle, "Why?");
            AssertEnquete(got[1], "enquete-0000000002", 2, "Lunch", "Where shall we eat today?");

            // Rewriting the same header as empty checks that zero elements give an empty array.
            LowMemory.PutVector(list, 84, 0);
            Module1.RaiseEnqueteListIsSuccess(m_rec.Sink, (std.NativeEnqueteList*)list);
            Assert.Empty((Enquete[])m_rec.Arg("OnEnqueteListIsSuccess"));
        }

        [Fact]
        public void EnqueteDetailEventParsesTheEnqueteAndItsAttributes()
        {
            byte* e = LowMemory.Alloc(84);
            PutEnquete(e, "q-9", 0, "Colour", LongTitle);
            byte* list = LowMemory.Alloc(12);
            // Each attribute is 72 bytes: ID, label and sort text as three std::strings.
            byte* a = LowMemory.PutVector(list, 72, 2);
            for (int k = 0; k < 2; k++)
            {
                LowMemory.PutStdString(a + k * 72, "attr-" + k);
                // "赤" is 3 bytes and inline, while the second label passes 16 bytes, so both
                // layouts are read.
                LowMemory.PutStdString(a + k * 72 + 24, k == 0 ? "赤" : "a rather long blue label");
                LowMemory.PutStdString(a + k * 72 + 48, (k + 1).ToString());
            }
            Module1.RaiseEnqueteDetailIsSuccess(m_rec.Sink, (V5Enquete_tag*)e, (std.NativeEnqueteAttributeList*)list);

            object[] args = m_rec.Calls["OnEnqueteDetailIsSuccess"];
            AssertEnquete((Enquete)args[0], "q-9", 0, "Colour", LongTitle);
            var attrs = (EnqueteAttribute[])args[1];
            Assert.Equal(2, attrs.Length);
            // Sort is read back as text, "2" for the second attribute.
            Assert.Equal(new[] { "attr-1", "a rather long blue label", "2" }, new[] { attrs[1].ID, attrs[1].Label, attrs[1].Sort });
            Assert.Equal("赤", attrs[0].Label);
        }

        [Fact]
        public void GetOptionReadsFlagBytesEnumsLimitPageAndThreeStrings()
        {
            byte* o = LowMemory.Alloc(96);
            // Bytes holding 2 and 255 also read as true, not only bytes holding 1.
            byte[] flags = { 1, 0, 2, 0, 1, 0, 255 };
            for (int k = 0; k < flags.Length; k++)
                o[k] = flags[k];
            *(int*)(o + 8) = 1;
            *(int*)(o + 12) = 2;
            *(int*)(o + 16) = 50;
            *(int*)(o + 20) = 3;
            LowMemory.PutStdString(o + 24, LongTitle);
            LowMemory.PutStdString(o + 48, "created_at");
            LowMemory.PutStdString(o + 72, "combine_desc");

            var opt = new EnqueteGetOption((V5EnqueteGetOption_tag*)o);
            Assert.Equal(new[] { true, false, true, false, true, false, true },
                new[] { opt.flg_ownership, opt.flg_questionType, opt.flg_limit, opt.flg_page, opt.flg_title, opt.flg_sort_key, opt.flg_sort_type });
            Assert.Equal(1, (int)opt.ownership);
            Assert.Equal(2, (int)opt.questionType);
            Assert.Equal(new[] { 50u, 3u }, new[] { opt.limit, opt.page });
            Assert.Equal(new[] { LongTitle, "created_at", "combine_desc" }, new[] { opt.title, opt.sort_key, opt.sort_type });
        }

        [Fact]
        public void AggregatesLabelsAndUnansweredAreReadFromTheirVectors()
        {
            byte* v = LowMemory.Alloc(12);
            // Only the second 96-byte record is written. GetAggregateAt with index 1 must step by
            // the element size to reach it. The answer number is stored as the text "12" and comes
            // back as 12u.
            byte* r = LowMemory.PutVector(v, 96, 2) + 96;
            LowMemory.PutStdString(r, "participant-000042");
            LowMemory.PutStdString(r + 24, "山田 太郎");
            LowMemory.PutStdString(r + 48, "12");
            LowMemory.PutStdString(r + 72, "free text answer, long");
            Assert.Equal(2u, Module1.GetAggregateCount((std.NativeEnqueteAnswerAggregateList*)v));
            var ag = new EnqueteAnswerAggregate(Module1.GetAggregateAt((std.NativeEnqueteAnswerAggregateList*)v, 1));
            Assert.Equal(new[] { "participant-000042", "山田 太郎", "free text answer, long" }, new[] { ag.ParticipantID, ag.DisplayName, ag.InputData });
            Assert.Equal(12u, ag.AnswerNumber);

            // The same header is reused for 28-byte labels: a std::string followed by the sort
            // number as an int at 24.
            r = LowMemory.PutVector(v, 28, 2) + 28;
            LowMemory.PutStdString(r, "項目２");
            *(int*)(r + 24) = 2;
            Assert.Equal(2u, Module1.GetLabelCount((std.NativeEnqueteAttributeLabelList*)v));
            var label = new EnqueteAttributeLabel(Module1.GetLabelAt((std.NativeEnqueteAttributeLabelList*)v, 1));
            Assert.Equal("項目２", label.Label);
            Assert.Equal(2, label.SortNumber);

            // Unanswered entries are 48 bytes, two std::strings each. +96 is the third of three,
            // which is read with index 2.
            r = LowMemory.PutVector(v, 48, 3) + 96;
            LowMemory.PutStdString(r, "p-3");
            LowMemory.PutStdString(r + 24, "匿名参加者");
            Assert.Equal(3u, Module1.GetUnansweredCount((std.NativeEnqueteAnswerUnansweredList*)v));
            var un = new EnqueteAnswerUnanswered(Module1.GetUnansweredAt((std.NativeEnqueteAnswerUnansweredList*)v, 2));
            Assert.Equal("p-3", un.ParticipantID);
            Assert.Equal("匿名参加者", un.DisplayName);
        }
    }
}
