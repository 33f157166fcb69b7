// Stand-in for the maker's Excel command runner (Talrotro.Util.Excel CommandVBA): runs an action against Excel, again when it throws.
using System;

namespace Talrotro.Util.Excel
{
    public class CommandVBA
    {
        private readonly Action command;

        public CommandVBA(Action command)
        {
            this.command = command;
        }

        /// <summary>Runs the command, up to <paramref name="count"/> times while it throws; the last failure is thrown on.</summary>
        public void ExecuteCommandRepeat(int count)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    command();
                    return;
                }
                catch (Exception)
                {
                    if (attempt >= count)
                        throw;
                }
            }
        }
    }
}
