/*
 * Facade over LogsDb for listing, adding and clearing operation-log entries. Each method builds a
 * new LogsDb from ModuleConfig.GetSettings().ConnectionString and returns its result unchanged; no
 * state is shared between calls.
 */
using System;
using System.Data;
using Bralatia.Elririo.ElririoConfiguration;
using Bralatia.Elririo.ElleTro;
namespace Bralatia.Elririo.ElririoBusiness
{
    public class Logs
    {
        /// <summary>
        /// 构造器
        /// </summary>
        public Logs()
        {
        }
        /// <summary>
        /// 方法 - 按操作时间，获得操作日志清单
        /// </summary>
        /// <param name="iOperationTime1">操作起始时间</param>
        /// <param name="iOperationTime2">操作结束时间</param>
        /// <param name="iIgnoreDate">是否忽略操作时间</param>
        /// <returns>操作日志数据集</returns>
        public DataSet GetLogs(DateTime iOperationTime1, DateTime iOperationTime2, bool iIgnoreDate)
        {
            LogsDb logsDb = new LogsDb(ModuleConfig.GetSettings().ConnectionString);
            // The two times bound the range; how iIgnoreDate overrides those bounds is handled in
            // LogsDb.
            return logsDb.GetLogs(iOperationTime1, iOperationTime2, iIgnoreDate);
        }
        /// <summary>
        /// 方法 - 增加操作日志
        /// </summary>
        /// <param name="iLogName">操作日志名称</param>
        /// <param name="iOperator">操作员代号</param>
        /// <param name="iOperationTime">操作时间</param>
        /// <returns>空字符串表示成功，否则失败并显示失败原因</returns>
        public string InsertAnLog(string iLogName, string iOperator, DateTime iOperationTime)
        {
            LogsDb logsDb = new LogsDb(ModuleConfig.GetSettings().ConnectionString);
            // The operation time comes from the caller, not the clock, so callers must supply it,
            // for example DateTime.Now.
            return logsDb.InsertAnLog(iLogName, iOperator, iOperationTime);
        }
        /// <summary>
        /// 方法 - 清空操作日志清单
        /// </summary>
        /// <returns>空字符串表示成功，否则失败并显示失败原因</returns>
        public string DeleteLogs()
        {
            LogsDb logsDb = new LogsDb(ModuleConfig.GetSettings().ConnectionString);
            // Takes no filter, so the call covers the whole log list rather than a date range.
            return logsDb.DeleteLogs();
        }
    }
}
