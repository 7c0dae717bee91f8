/*
 * A value that may be absent: the parameterless default has HasValue false and Value default(T),
 * while the constructor sets both.
 */
namespace V5Lite
{
    /// <summary>
    /// 値が無い場合もある値
    /// </summary>
    public struct Optional<T>
    {
        private bool m_hasValue;
        private T m_value;

        public Optional(T value)
        {
            m_hasValue = true;
            m_value = value;
        }

        public bool HasValue
        {
            get { return m_hasValue; }
        }

        public T Value
        {
            get { return m_value; }
        }
    }
}
