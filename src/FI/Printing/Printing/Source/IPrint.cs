namespace account
{
    /// <summary>출력클래스: PrintBase가 출력준비(PreparePrint)때 부른다</summary>
    public interface IPrint
    {
        void SetBinding();
        void 결재란셋팅();
    }

    /// <summary>RDF 테이블 번호</summary>
    public enum DtName
    {
        그룹 = 1,
        회계단위 = 1,
        회계단위2 = 2,
        THINK = 1,
        THINK2 = 2,
        사원 = 1,
        FI_TAXINOUT = 1
    }

    /// <summary>고정서식 번호</summary>
    public enum LinkId
    {
        일자 = 24
    }
}
