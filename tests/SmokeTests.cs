using Xunit;
public class SmokeTests { [Fact] public void Boots() { Program.Boot(); } }
