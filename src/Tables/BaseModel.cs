/*
 * Base for row models, each filled from one split table row.
 */
namespace Tables
{
    public class BaseModel
    {
        /// <summary>
        /// 初始化一行数据用的方法
        /// </summary>
        public virtual void initModel(string[] data)
        {
        }
    }
}
