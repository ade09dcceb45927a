/*
 * Generic serializable holders, one pairing two values of any types and one wrapping a list, so
 * Unity's serializer can save and show their public fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CallBreak.MyGenerics
{
    [Serializable]
    public class GameObjectInformation<T1,T2>
    {
        public T1 t1;
        public T2 t2;
    }

    [Serializable]
    public class GameObjectInformationWithList<T1>
    {
        public List<T1> datas;
    }
}
