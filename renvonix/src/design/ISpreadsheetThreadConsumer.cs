/*
 * Lets a consumer switch spreadsheet thread use on or off and receive a TappedThread.
 */
using System;

namespace com.renvonix.design
{
    public interface ISpreadsheetThreadConsumer
    {
        Boolean UsingSpreadsheetThread { get; set; }
        Boolean InternalThreadDependant { get; }
        void setSpreadsheetThread(com.renvonix.engineering.TappedThread targetThread);
    }
}
