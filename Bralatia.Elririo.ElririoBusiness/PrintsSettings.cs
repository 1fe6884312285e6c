/*
 * Plain holder for print placement. Sixteen int fields form eight Left/Top pairs, one pair per
 * printed form, and each pair has an unchecked get/set property. Every field starts at 0. Assist
 * keeps one instance in its PrintsSetting property, so the values live as long as that Assist
 * object; nothing in this class loads or saves them.
 */
namespace Bralatia.Elririo.ElririoBusiness
{
    /// <summary>
    /// 包含系统的[各种打印清单]的相关属性和方法
    /// </summary>
    public class PrintsSettings
    {
        /// <summary>
        /// Pair 1; the digit at the end of each name ties a Left field to its Top field, and the
        /// two must be read together for the same form.
        /// </summary>
        private int printLeft1 = 0;
        private int printTop1 = 0;
        /// <summary>
        /// Pair 2 is independent of pair 1; changing one form's offsets does not move any other
        /// form.
        /// </summary>
        private int printLeft2 = 0;
        private int printTop2 = 0;
        private int printLeft3 = 0;
        private int printTop3 = 0;
        /// <summary>
        /// Pair 4 starts at 0 like every other pair until a caller assigns a value.
        /// </summary>
        private int printLeft4 = 0;
        private int printTop4 = 0;
        private int printLeft5 = 0;
        private int printTop5 = 0;
        /// <summary>
        /// Pair 6, with the same zero default and no range limit as the others.
        /// </summary>
        private int printLeft6 = 0;
        private int printTop6 = 0;
        private int printLeft7 = 0;
        private int printTop7 = 0;
        /// <summary>
        /// Pair 8 is the last; adding another form needs a new field pair and matching properties
        /// here.
        /// </summary>
        private int printLeft8 = 0;
        private int printTop8 = 0;
        /// <summary>
        /// 构造器
        /// </summary>
        public PrintsSettings()
        {
        }
        /// <summary>
        /// 属性 - 读取/设置[打印左边距-产品资料保修卡]
        /// </summary>
        public int PrintLeft1
        {
            // Setters store any int, including negatives and zero, with no range check; any limit
            // must be applied by the code that prints.
            get { return this.printLeft1; }
            set { this.printLeft1 = value; }
        }
        /// <summary>
        /// 属性 - 读取/设置[打印顶边距-产品资料保修卡]
        /// </summary>
        public int PrintTop1
        {
            // Reads back exactly what was last set, or 0 if nothing was.
            get { return this.printTop1; }
            set { this.printTop1 = value; }
        }
        /// <summary>
        /// 属性 - 读取/设置[打印左边距-产品保修记录单]
        /// </summary>
        public int PrintLeft2
        {
            // Like every other property here, this one has no side effects; setting it updates
            // nothing else.
            get { return this.printLeft2; }
            set { this.printLeft2 = value; }
        }
        /// <summary>
        /// 属性 - 读取/设置[打印顶边距-产品保修记录单]
        /// </summary>
        public int PrintTop2
        {
            get { return this.printTop2; }
            set { this.printTop2 = value; }
        }
        /// <summary>
        /// 属性 - 读取/设置[打印左边距-一般销售单]
        /// </summary>
        public int PrintLeft3
        {
            get { return this.printLeft3; }
            set { this.printLeft3 = value; }
        }
        /// <summary>
        /// 属性 - 读取/设置[打印顶边距-一般销售单]
        /// </summary>
        public int PrintTop3
        {
            get { return this.printTop3; }
            set { this.printTop3 = value; }
        }
        /// <summary>
        /// 属性 - 读取/设置[打印左边距-一般采购单]
        /// </summary>
        public int PrintLeft4
        {
            get { return this.printLeft4; }
            set { this.printLeft4 = value; }
        }
        /// <summary>
        /// 属性 - 读取/设置[打印顶边距-一般采购单]
        /// </summary>
        public int PrintTop4
        {
            get { return this.printTop4; }
            set { this.printTop4 = value; }
        }
        /// <summary>
        /// 属性 - 读取/设置[打印左边距-一般销售退单]
        /// </summary>
        public int PrintLeft5
        {
            get { return this.printLeft5; }
            set { this.printLeft5 = value; }
        }
        /// <summary>
        /// 属性 - 读取/设置[打印顶边距-一般销售退单]
        /// </summary>
        public int PrintTop5
        {
            get { return this.printTop5; }
            set { this.printTop5 = value; }
        }
        /// <summary>
        /// 属性 - 读取/设置[打印左边距-一般采购退单]
        /// </summary>
        public int PrintLeft6
        {
            get { return this.printLeft6; }
            set { this.printLeft6 = value; }
        }
        /// <summary>
        /// 属性 - 读取/设置[打印顶边距-一般采购退单]
        /// </summary>
        public int PrintTop6
        {
            get { return this.printTop6; }
            set { this.printTop6 = value; }
        }
        /// <summary>
        /// 属性 - 读取/设置[打印左边距-功能防盗锁销售单]
        /// </summary>
        public int PrintLeft7
        {
            get { return this.printLeft7; }
            set { this.printLeft7 = value; }
        }
        /// <summary>
        /// 属性 - 读取/设置[打印顶边距-功能防盗锁销售单]
        /// </summary>
        public int PrintTop7
        {
            get { return this.printTop7; }
            set { this.printTop7 = value; }
        }
        /// <summary>
        /// 属性 - 读取/设置[打印左边距-功能防盗锁采购单]
        /// </summary>
        public int PrintLeft8
        {
            get { return this.printLeft8; }
            set { this.printLeft8 = value; }
        }
        /// <summary>
        /// 属性 - 读取/设置[打印顶边距-功能防盗锁采购单]
        /// </summary>
        public int PrintTop8
        {
            get { return this.printTop8; }
            set { this.printTop8 = value; }
        }
    }
}
