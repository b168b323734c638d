using System;
using System.Collections.Generic;
using System.Linq;

namespace FTRLib
{
    /// <summary>
    /// Base for all wrappers. Disposing one disposes every wrapper in ChildObjects, in the order
    /// they were added, before the subclass releases its own COM object.
    /// </summary>
    public abstract class BaseFTRObj : IDisposable
    {
        public List<BaseFTRObj> ChildObjects;

        /// <summary>
        /// Переменная может содержать другой объект, на который можно ссылаться с текущего класса и тем
        /// самым им будет владеть
        /// </summary>
        public object otherObj;

        /// <summary>
        /// This constructor leaves ChildObjects null, so Dispose skips the child loop for objects
        /// built this way.
        /// </summary>
        protected BaseFTRObj(object obj)
        {
            otherObj = obj;
        }

        protected BaseFTRObj()
        {
            ChildObjects = new List<BaseFTRObj>();
        }

        public virtual void Dispose()
        {
            if (this.ChildObjects != null)
            {
                // Count is read on every pass, so a child added during disposal is disposed as
                // well.
                for (Int32 i = 0; i < this.ChildObjects.Count; i++)
                {
                    this.ChildObjects[i].Dispose();
                }
            }

            //В данной реализации подразумевается что с объектом otherObj。universalWrapper。Dispose
            //неизвестно что делать по этому его явный вызов перложен для разработчика
            //есче не известно как это будет работать с списками
            if (otherObj != null) { }
        }
    }


    public static class ListExtension
    {
        /// <summary>
        /// Добавит объект item в list, без добавления дубликатов
        /// </summary>
        public static object AddReturn(this List<BaseFTRObj> list, Object item)
        {
            // If item is not a BaseFTRObj, the cast throws and the exception is swallowed; the
            // item is still returned but is not recorded.
            try
            {

                // Equals is not overridden, so Contains compares references and every newly
                // created wrapper is added.
                if (!list.Contains((BaseFTRObj)item))
                {
                    list.Add((BaseFTRObj)item);
                }
            }
            catch (Exception)
            {

            }
            return item;
        }


    }
}
