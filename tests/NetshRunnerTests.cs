/*
 * Calls NetshRunner.AddUrlAcl twice with the same URL, expecting zero the first time and a
 * non-zero code the second.
 */
using System;
using LorvaVik.Certificates;
using Xunit;

namespace LorvaVikWebServerConfig.Tests
{
    public class NetshRunnerTests
    {
        [Fact]
        public void AddUrlAclAnswersZeroForANewUrlAndNonZeroForTheSameUrlAgain()
        {
            // A fresh Guid in the path keeps reservations left by earlier runs from matching this
            // URL.
            string url = "https://+:6443/" + Guid.NewGuid().ToString("N") + "/";

            Assert.Equal(0, NetshRunner.AddUrlAcl(url));
            Assert.NotEqual(0, NetshRunner.AddUrlAcl(url));
        }
    }
}
