/*
 * Pairs a commodity key with the list of lines drawn for it; Equal matches a key through
 * FutureKey.Equal so that callers can find the list again.
 */
using System;
using System.Collections;

namespace TechLine
{
    [Serializable()]
    class UserLines
    {
        FutureKey m_FKey;
        public System.Collections.ArrayList TechList;
        internal UserLines(FutureKey futureKey)
        {
            m_FKey = futureKey;
            TechList = new System.Collections.ArrayList();
        }
        public virtual bool Equal(FutureKey futureKey)
        {
            return m_FKey.Equal(futureKey);
        }
    }
}
