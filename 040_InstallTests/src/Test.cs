/*
 * Test case whose Run passes itself to the Action delegate, which records Passed and Message.
 */
using System;
using Garvanex.Infrastructure.Setup;

namespace Install.Tests
{
    public class Test : ITest
    {
        public Action<Test> Action { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public bool Passed { get; set; }

        public void Run()
        {
            Action(this);
        }
    }
}
