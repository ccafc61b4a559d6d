using System;
using System.Collections.Generic;

namespace Obrabex.Sdx.Common
{
    /// <summary>
    /// Splits a command line into commands: each switch (/name or -name) with the tokens after it,
    /// and each token before the first switch on its own
    /// </summary>
    public class CommandLineParser
    {
        public virtual void Parse(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                string cmd = args[i];
                var arguments = new List<string>();
                if (IsSwitch(cmd))
                {
                    cmd = cmd.Substring(1);
                    if (cmd.Length == 0)
                    {
                        throw new ArgumentException("A switch has no name");
                    }
                    while (i + 1 < args.Length && !IsSwitch(args[i + 1]))
                    {
                        arguments.Add(args[++i]);
                    }
                }

                if (!OnProcessCmd(cmd, arguments.ToArray()))
                {
                    return;
                }
            }
        }

        protected virtual bool OnProcessCmd(string cmd, string[] arguments)
        {
            return true;
        }

        static bool IsSwitch(string token)
        {
            return token.StartsWith("/") || token.StartsWith("-");
        }
    }
}
