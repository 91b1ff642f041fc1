/*
 * Base types that all derive from TAny, whose As<T> casts with the as operator and returns null
 * when the object is not a T. BaseEntity starts with ID 0 and an empty working-data list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TelleTix {
    public class TAny
    {
        public TAny() { }

        public T As<T>() where T : TAny
        {
            return this as T;
        }
    }


    public class BaseBehavior : TAny
    {
        public BaseBehavior() { }

        public virtual void Update()
        {
          
        }
    }

    public class BaseWorkingData : TAny
    {
        public BaseWorkingData() { }

        public virtual void Init()
        {

        }

        public virtual void Destory()
        {

        }
    }

    public class BaseEntity : TAny
    {
        public int ID = 0;
        public List<BaseWorkingData> WorkingDatas = null;
        public BaseEntity()
        {
            WorkingDatas = new List<BaseWorkingData>();
        }
    }

    public class BaseWorld : TAny
    {
        public BaseWorld() { }
    }
}
