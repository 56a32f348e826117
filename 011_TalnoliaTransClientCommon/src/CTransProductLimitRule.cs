/*
 * Reads the usage limits for one product type from a CTransConfig built in the constructor and
 * exposes them as read-only long properties. Each value is copied into a field, so an instance
 * keeps the figures it read at construction, and there are no setters. If creating or reading the
 * configuration throws, the exception is logged through CTransEvents and rethrown, so no instance
 * is produced.
 */
using System;
using Talnolia.Common;


namespace Talnolia.TransClient.Common
{
    public class CTransProductLimitRule
    {
        /// <summary>
        /// The product type is used only to choose which CTransConfig to read.
        /// </summary>
        private EProductType _ProductType;

        private long _MailBodySizeRestriction = 0; //defaullt no restriction               
        private long _TotalNoOFWordRestriction = 0; //defaullt no restriction       
        private long _TotalAttachmentSize = 0;
        private long _TotalAttachmentCount = 0;
        private long _TotalNumberOfTransRecipient = 0;
        private long _MailsPerMonth = 0;
        private long _TempRegisterRequestCount;
        private long _SizeOfSentMail = 0;
        private long _SizeOfReceivedMail = 0;
        public long MailodySizeRestriction
        {
            get
            {
                try
                {
                    return _MailBodySizeRestriction;
                }

                catch (System.Exception e)
                {
                    throw e;
                }
            }
        }

        public long TotalNoOfWordRestriction
        {
            get
            {
                try
                {
                    return _TotalNoOFWordRestriction;
                }

                catch (System.Exception e)
                {
                    throw e;
                }
            }
        }

        public long TotalAttachmentSize
        {
            get
            {
                try
                {
                    return _TotalAttachmentSize;
                }

                catch (System.Exception e)
                {
                    throw e;
                }
            }
        }
        public long TotalAttachmentCount
        {
            get
            {
                try
                {
                    return _TotalAttachmentCount;
                }

                catch (System.Exception e)
                {
                    throw e;
                }

            }
        }

        public long TotalNumberOfTransRecipient
        {
            get
            {
                try
                {
                    return _TotalNumberOfTransRecipient;
                }

                catch (System.Exception e)
                {
                    throw e;
                }
            }
        }

        public long MailsPerMonth
        {
            get
            {
                try
                {
                    return _MailsPerMonth;
                }

                catch (System.Exception e)
                {
                    throw e;
                }
            }
        }

        public long TempRegisterRequestCount
        {
            get
            {
                try
                {
                    return _TempRegisterRequestCount;
                }

                catch (System.Exception e)
                {
                    throw e;
                }
            }
        }

        public long SizeOfSentMail
        {
            get
            {
                try
                {
                    return _SizeOfSentMail;
                }

                catch (System.Exception e)
                {
                    throw e;
                }
            }
        }
        public long SizeOfReceivedMail
        {
            get
            {
                try
                {
                    return _SizeOfReceivedMail;
                }

                catch (System.Exception e)
                {
                    throw e;
                }
            }
        }
        /// <summary>
        /// All nine limits come from a single CTransConfig instance built for pProductType.
        /// </summary>
        public CTransProductLimitRule(EProductType pProductType)
        {
            try
            {
                _ProductType = pProductType;
                // This 10 is replaced by the configured value at the assignment below whenever
                // construction succeeds.
                _TempRegisterRequestCount = 10;
                CTransConfig lTransConfig = new CTransConfig(_ProductType);

                // The names differ along the way: TotalNumberOFWordRestriction from the config
                // goes into _TotalNoOFWordRestriction and is exposed as TotalNoOfWordRestriction.
                // Renaming one of these means checking the others.
                _MailBodySizeRestriction = lTransConfig.MailBodySizeRestriction;
                _TotalNoOFWordRestriction = lTransConfig.TotalNumberOFWordRestriction;
                _TotalAttachmentSize = lTransConfig.TotalAttachmentSize;
                _TotalAttachmentCount = lTransConfig.TotalAttachmentCount;
                _TotalNumberOfTransRecipient = lTransConfig.TotalNumberOfTransRecipient;
                _MailsPerMonth = lTransConfig.MailsPerMonth;
                _TempRegisterRequestCount = lTransConfig.TempRegisterRequestCount;
                _SizeOfSentMail = lTransConfig.SizeOfSentMail;
                _SizeOfReceivedMail = lTransConfig.SizeOfReceivedMail;
            }
            catch (System.Exception e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }
    }
}
