using System.Collections.Generic;

namespace Editor.Domain.Error
{
    /// <summary>The error codes of the program's checks and their messages.</summary>
    public static class ErrorManager
    {
        /// <summary>The item conflicts with another item (ConflictsStatus).</summary>
        public const int Conflict = 1;

        /// <summary>The item repeats another item (RepeatStatus).</summary>
        public const int Repeat = 2;

        /// <summary>There is no template content.</summary>
        public const int TemplateEmpty = 100;

        /// <summary>A field of the template that must be filled is empty.</summary>
        public const int FieldRequired = 101;

        /// <summary>A link of the template is not an http(s) address.</summary>
        public const int UrlInvalid = 102;

        private static readonly Dictionary<int, string> _Messages = new Dictionary<int, string>
        {
            { Conflict, "与其他创意冲突" },
            { Repeat, "与其他创意重复" },
            { TemplateEmpty, "创意内容为空" },
            { FieldRequired, "必填项不能为空" },
            { UrlInvalid, "链接须以 http:// 或 https:// 开头" },
        };

        /// <summary>The error of the code, with its message.</summary>
        public static ValidResult GetValidationResult(int aCode)
        {
            string message;
            if (!_Messages.TryGetValue(aCode, out message))
            {
                message = "错误码：" + aCode;
            }
            return new ValidResult { IsError = true, Message = message };
        }
    }
}
