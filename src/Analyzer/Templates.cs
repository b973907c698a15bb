using System.Drawing;

namespace MyTestOpenCV3.Analyzer
{
    /// <summary>
    /// A template picture with the score of its last match; Hit marks the one that was taken.
    /// </summary>
    public abstract class MatchTemplateBase
    {
        protected MatchTemplateBase(Bitmap templateImage)
        {
            TemplateImage = templateImage;
        }

        public Bitmap TemplateImage { get; }
        public bool Hit { get; set; }
        public double ResultVal { get; set; }
    }

    /// <summary>
    /// フロア名テンプレート
    /// </summary>
    public class FloorNameTemplate : MatchTemplateBase
    {
        public FloorNameTemplate(Bitmap templateImage, string name) : base(templateImage)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// 階層数字テンプレート
    /// </summary>
    public class FloorNoTemplate : MatchTemplateBase
    {
        public FloorNoTemplate(Bitmap templateImage, int no) : base(templateImage)
        {
            No = no;
        }

        public int No { get; }
    }

    /// <summary>
    /// 会話メッセージテンプレート（話者名）
    /// </summary>
    public class MessageTemplate
    {
        public string MessageName { get; set; }
        public Bitmap Image { get; set; }
    }

    /// <summary>
    /// 日記選択メニューテンプレート
    /// </summary>
    public class MenuTemplate
    {
        public string Name { get; set; }
        public Bitmap Template { get; set; }
    }
}
