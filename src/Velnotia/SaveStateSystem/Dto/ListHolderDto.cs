/*
 * Struct wrapping a list in a dataList field, so the JSON holds an object around the array.
 */
using System.Collections.Generic;

namespace Velnotia.SaveStateSystem.Dto
{
    public struct ListHolderDto<T>
    {
        public List<T> dataList;

        public ListHolderDto(List<T> _dataList)
        {
            dataList = _dataList;
        }
    }
}
