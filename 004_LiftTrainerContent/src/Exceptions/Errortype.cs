using System;

namespace LiftTrainerContent.Exceptions
{
    /// <summary>
    /// Art der Exception (Bezieht sich auf ParserService-Exceptions, sollte im BL zu mapping Objekten werden)
    /// </summary>
    public enum Errortype
    {
        /// <summary>
        /// Zero is the default value, so an exception created without a type reports
        /// DB_UNDEFINED_EXCEPTION.
        /// </summary>
        DB_UNDEFINED_EXCEPTION = 0,
        DB_IO_EXCEPTION = 1,
        DB_GENERAL_EXCEPTION = 2,
        DB_LESSONBEAN_LOADEXCEPTION_NOTEXIST = 3,
        DB_SERIESBEAN_LOADEXCEPTION_NOTEXIST = 4,
        DB_COMPLETEFORMBEAN_NO_ENDING = 5,

        //BusinessLogic
        BL_UNDEFINED_ERROR = 6,
    }
}
