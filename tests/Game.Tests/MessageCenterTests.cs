// MessageCenter's rules: several listeners a name, removal by delegate equality, dispatch over a copy.
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xunit builds a new instance for each test, so m_Heard and m_Center start empty every time.
    /// </summary>
    public class MessageCenterTests
    {
        readonly List<string> m_Heard = new List<string>();
        readonly MessageCenter m_Center = new MessageCenter();

        void First(int v) { m_Heard.Add("first " + v); }
        void Second(int v) { m_Heard.Add("second " + v); }
        void RemovesItself(int v)
        {
            m_Heard.Add("once " + v);
            // Removes itself while the center is dispatching to it.
            m_Center.RemoveListener<int>("evt", RemovesItself);
        }

        [Fact]
        public void EveryListenerHearsAndARemovedOneDoesNot()
        {
            m_Center.AddListener<int>("evt", First);
            m_Center.AddListener<int>("evt", Second);
            m_Center.Run("evt", 1);
            m_Center.RemoveListener<int>("evt", First);
            m_Center.Run("evt", 2);
            // A name with no listeners delivers nothing and throws nothing.
            m_Center.Run("other", 3);
            Assert.Equal(new[] { "first 1", "second 1", "second 2" }, m_Heard);
        }

        [Fact]
        public void AListenerThatRemovesItselfLetsTheOthersRun()
        {
            m_Center.AddListener<int>("evt", RemovesItself);
            m_Center.AddListener<int>("evt", Second);
            m_Center.Run("evt", 1);
            m_Center.Run("evt", 2);
            // Second still hears 1 although RemovesItself dropped out mid-dispatch; the second Run
            // no longer reaches RemovesItself.
            Assert.Equal(new[] { "once 1", "second 1", "second 2" }, m_Heard);
        }
    }
}
